/*
 * _wait shows the objective screen and swaps the first dog arrow for the second. Two seconds later
 * it switches the menu manager to the empty menu.
 */
using UnityEngine;
using System.Collections;

public class checkDog : MonoBehaviour
{
		public MenuManager manager;
		public Menu empty_menu;
		public Menu objective_screen;
		public GameObject catchDogArrow_1, catchDogArrow_2;

		// Use this for initialization
		void Start ()
		{
		}

		// Update is called once per frame
		void Update ()
		{
		}

		public void _wait ()
		{
				StartCoroutine (MyMethod ());
		}
		
		IEnumerator MyMethod ()
		{
				manager.ShowMenu (objective_screen);
				catchDogArrow_1.SetActive (false);
				catchDogArrow_2.SetActive (true);
				yield return new WaitForSeconds (2f);
				manager.ShowMenu (empty_menu);
		}
}
