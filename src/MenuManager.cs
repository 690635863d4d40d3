/*
 * Switches menus, pauses and resumes play, and loads scenes for UI callbacks. ShowMenu closes the
 * previous menu before it opens the new one. LoadLevelDelay only records a scene name, and Update
 * then counts down time and loads that scene.
 */
using UnityEngine;
using System.Collections;
using Sdkbox;

public class MenuManager : MonoBehaviour {

	public Menu currentMenu;
	public GameObject canvasSystem;
	bool load;
	string levelName;
	float time = 4.0f;


	public void Start()
	{
		ShowMenu (currentMenu);

		GoogleAnalytics instance = GameObject.FindObjectOfType(typeof(GoogleAnalytics)) as GoogleAnalytics;
		if (instance != null)
		{
			instance.startSession();
		}

	}

	public void ShowMenu(Menu menu)
	{
		if (currentMenu != null)
			currentMenu.IsOpen = false;
		
		currentMenu = menu;
		currentMenu.IsOpen = true;
	}

	public void GamePause(){
		
		StartCoroutine (MyMethod ());
	}

	IEnumerator MyMethod(){
		canvasSystem.SetActive(false);
		yield return new WaitForSeconds (0.5f);
		Time.timeScale = 0;
	} 

	public void GameResume(){
		// Time scale is restored before the wait because WaitForSeconds runs on scaled time and
		// would never finish at a scale of 0.
		Time.timeScale = 1;
		StartCoroutine(MyMethod2());
	}

	IEnumerator MyMethod2(){
		yield return new WaitForSeconds (0.2f);
		canvasSystem.SetActive (true);
	}

	public void openURL(string URL)
	{
		Application.OpenURL(URL);
	}

	public void Set_Unlock_Level_1(string levelName)
	{
		PlayerPrefs.SetInt (levelName, 1);
	}

	public void LoadLevel(string level_name)
	{
		Application.LoadLevel(level_name);
	}

	public void RestartLevel()
	{
		Application.LoadLevelAsync(Application.loadedLevelName);
	}

	public void LoadLevelDelay(string level_name)
	{
		load = true;
		levelName = level_name;
	}

	public void ApplicationQuite()
	{
		Application.Quit ();
	}

	void Update()
	{
		if (load) {
			// With the default of 4, the load happens about four seconds after LoadLevelDelay, and
			// time is not reset afterwards.
			time -= Time.deltaTime;
		
			if(time <= 0.0f)
			{
				Application.LoadLevel(levelName);
			}
		}
	}
}
