/*
 * Counts time down once per second and shows it in the attached Text each frame. At zero the
 * repeat stops, and one second later the coroutine sets isGameOver, hides the canvas and shows the
 * result menu, then after another second freezes time and shows an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimerCar : MonoBehaviour 
{
	public static bool isGameOver = false;
	
	//variables
	private Text text;
	public MenuManager manager;
	public Menu show_level;

	public GameObject canvasSystem;
	public int time = 10;
	
	
	//run as soon as game starts
	void Awake()
	{
		text = GetComponent<Text>();
	}
	
	void Start()
	{
		InvokeRepeating("GameCountDown",1,1);
	}
	
	//runs every frame
	void Update()
	{
		text.text = "" + time;
	}
	
	
	public void _wait()
	{
		StartCoroutine (MyMethod ());
	}
	
	IEnumerator MyMethod()
	{
		yield return new WaitForSeconds(1);
		isGameOver = true;
		canvasSystem.SetActive (false);
		manager.ShowMenu (show_level);
		yield return new WaitForSeconds(1);
		Time.timeScale = 0;
		
		UnityAdsHelper.ShowAd("");
	}
	public void GameCountDown()
	{
		time--;
		if (time <= 0) {
			CancelInvoke ("GameCountDown");
			_wait ();
		}
	}
}
