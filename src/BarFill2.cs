/*
 * Fills a bar while a Player-tagged collider stays in the trigger, as the level bar does. When
 * full it shows the objective menu, sets its own static flag and, one second later, loads the
 * scene named in level_name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BarFill2 : MonoBehaviour {
	public static bool isOverOrCleared = false;
	public Image barFill;
	public float waitTime = 30f;
	public GameObject catchBar;
	public MenuManager manager;
	public Menu show_objective_2;
	public string level_name;
	
	// Update is called once per frame
	void Update () {
		if (bar) {
			barFill.fillAmount += 1/waitTime *Time.deltaTime;
			if (barFill.fillAmount == 1) {
				_wait();
				bar = false;
			}
		} 
	}

	/// <summary>
	/// Set when a Player-tagged collider enters and cleared on exit; it is also cleared once the
	/// coroutine starts, so Update stops adding to the bar.
	/// </summary>
	bool bar;
	void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Player")) {
			bar = true;
			catchBar.SetActive (true);
		}
	}

	void OnTriggerExit() {
		barFill.fillAmount = 0;
		bar = false;
		catchBar.SetActive (false);
	}

	public void _wait(){
		StartCoroutine (MyMethod ());
	}

	IEnumerator MyMethod()
	{
		manager.ShowMenu (show_objective_2);
		catchBar.SetActive (false);
		isOverOrCleared = true;
		yield return new WaitForSeconds(1f);	
		Application.LoadLevel (level_name);
	}

	public void resetDogHorseSound()
	{
		isOverOrCleared = false;
	}
}
