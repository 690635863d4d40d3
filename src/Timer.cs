/*
 * Ends a level when either a whole-second countdown, shown in the attached Text, or a bar draining
 * over waitTime seconds reaches zero. Either one calls _wait, whose coroutine plays the explosion,
 * sets the static isGameOver flag, shows the result menu and hides the catch bar, then freezes
 * time and shows an ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Timer : MonoBehaviour 
{
	public static bool isGameOver = false;

	//variables
	private Text text;
	public MenuManager manager;
	public Menu show_level;
	public GameObject catchBar;

	public GameObject canvasSystem;
	public AudioSource explosionSound;
	public GameObject explosionCamera;
	public int time = 10;
	public Image barFill;
	public float waitTime = 30f;
	bool bar = true;


	//run as soon as game starts
	void Awake()
	{
		text = GetComponent<Text>();
	}

	void Start()
	{
		if (time != 0) {
			InvokeRepeating ("GameCountDown", 1, 1);
		}

	}

	//runs every frame
	void Update()
	{
		text.text = "" + time;



		if(bar && barFill != null)
		{
			// With waitTime 30 the bar loses 1/30 per second, and Image clamps fillAmount at 0, so
			// the exact equality check is reached.
			barFill.fillAmount -= 1/waitTime*Time.deltaTime;
			if(barFill.fillAmount == 0)
			{
				_wait ();
				bar = false;

			}
		}
	}


	public void _wait()
	{
		StartCoroutine (MyMethod ());
	}

	IEnumerator MyMethod()
	{
		explosionCamera.SetActive(true);
		yield return new WaitForSeconds(1);
		explosionSound.Play();
		isGameOver = true;
		yield return new WaitForSeconds(2);
		canvasSystem.SetActive (false);
		manager.ShowMenu (show_level);

		catchBar.SetActive (false);
		BarFill.isOverOrCleared = true;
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
