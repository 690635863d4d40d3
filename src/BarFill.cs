/*
 * Fills a UI bar while a collider tagged Player stays in this trigger, and empties and hides it
 * when a collider leaves. A full bar shows the level menu and sets the shared static flag, then
 * after one second pauses the game and shows an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BarFill : MonoBehaviour
{
		public static bool isOverOrCleared = false;
		public Image barFill;
		public float waitTime = 30f;
		public GameObject catchBar;
		public MenuManager manager;
		public Menu show_level;
		private bool bar;

		// Update is called once per frame
		void Update ()
		{
				if (bar) {
						// Adds 1/waitTime of the bar per second, so with waitTime 30 a player must
						// stay about 30 seconds to fill it.
						barFill.fillAmount += 1 / waitTime * Time.deltaTime;
						if (barFill.fillAmount == 1) {
								_wait ();
								bar = false;
						}
				} 
		}

		void OnTriggerEnter (Collider other)
		{
				if (other.tag.Equals ("Player")) {
						bar = true;
						catchBar.SetActive (true);
				}
		}

		void OnTriggerExit ()
		{
				barFill.fillAmount = 0;
				bar = false;
				catchBar.SetActive (false);
		}

		public void _wait ()
		{
				StartCoroutine (MyMethod ());
		}

		IEnumerator MyMethod ()
		{
				manager.ShowMenu (show_level);
				catchBar.SetActive (false);
				isOverOrCleared = true;
				// WaitForSeconds runs on scaled time, so this wait has to finish before timeScale
				// is set to 0.
				yield return new WaitForSeconds (1f);
				Time.timeScale = 0;
				UnityAdsHelper.ShowAd (string.Empty);
		}

		public void resetDogHorseSound ()
        {
				isOverOrCleared = false;
		}

}
