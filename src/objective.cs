/*
 * Shows the objective screen as the scene starts, then after two seconds switches the menu manager
 * to the empty menu.
 */
using UnityEngine;
using System.Collections;

public class objective : MonoBehaviour {
	public MenuManager manager;
	public Menu objective_screen;
	public Menu empty_menu;
	
	// Use this for initialization
	void Start () {
        StartCoroutine(MyMethod());
	}



	IEnumerator MyMethod()
	{
		manager.ShowMenu (objective_screen);
		yield return new WaitForSeconds(2f);
		manager.ShowMenu (empty_menu);
	}
}
