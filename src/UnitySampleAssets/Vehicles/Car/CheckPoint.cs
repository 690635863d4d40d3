/*
 * Counts down while the car stays in a PickDog, DropDog or carDestination trigger, turning the
 * destination light green. When time reaches zero it stops the car and runs that zone's coroutine.
 * Each coroutine hides the HUD canvases, waits, shows the cleared menu, then pauses the game and
 * shows an ad; the pick-up coroutine also walks the dog to point. Leaving a trigger restores the
 * light and resets the countdown.
 */
using UnityEngine;
using System.Collections;

namespace UnitySampleAssets.Vehicles.Car
{

	public class CheckPoint : MonoBehaviour
	{
		public GameObject canvasSystem;
		public GameObject TimeCanvas;
		public GameObject CameraChange;
		public GameObject Destination_Light_Color; 
		public MenuManager manager;
		public Menu show_cleared_level;
		public Menu show_failed_level;
		public Menu screen;
		public Color defaultColor;
		public string level_name;
		public float time = 3f;
		public Transform dog;
		public Transform point;
		bool pickDog;

		void Update()
		{
			if (pickDog == true) {
				dog.animation.CrossFade ("Walk");
				// Moves at most 20 units per second toward point and stops on it rather than
				// passing it.
				dog.position = Vector3.MoveTowards (dog.position, point.position, 20 * Time.deltaTime); }
		}


		void OnTriggerStay(Collider other)
		{
			Debug.Log (other.tag);
			// Once the seconds have run out, staying starts nothing more until the car leaves.
			if (time <= 0)
				return;
			if (other.tag.Equals ("PickDog")) {
				Destination_Light_Color.renderer.material.color = Color.green;
				// With the default time of 3, staying about three seconds reaches zero. The early
				// return above then keeps later frames from starting the coroutine again.
				time -= Time.deltaTime;
				if (time <= 0) {
					rigidbody.velocity = new Vector3 (0, 0, 0);
					StartCoroutine (PickDog ());
				}
			} else if (other.tag.Equals ("DropDog")) {
				Destination_Light_Color.renderer.material.color = Color.green;
				time -= Time.deltaTime;
				if (time <= 0) {
					rigidbody.velocity = new Vector3 (0, 0, 0);
					StartCoroutine (DropDog ());
				}
			} else if (other.tag.Equals ("carDestination")) {
				Destination_Light_Color.renderer.material.color = Color.green;
				time -= Time.deltaTime;
				if (time <= 0) {
					rigidbody.velocity = new Vector3 (0, 0, 0);
					StartCoroutine (CarDestination ());
				}
					}
		}
		
		void OnTriggerExit(Collider other)
		{
			Debug.Log("Exit");
			Destination_Light_Color.renderer.material.color = defaultColor;
			// Resets to 3 whatever value time was given in the inspector.
			time = 3f;
			Debug.Log (time);
		}

		void OnCollisionEnter(Collision other) {
			Debug.Log(other.transform.name);
			if (other.transform.name.Equals ("Dog")) {
				dog.transform.gameObject.SetActive (false);
			} 
		}

		IEnumerator PickDog()
		{
			pickDog = true;
			CameraChange.SetActive (true);
			canvasSystem.SetActive (false);
			TimeCanvas.SetActive (false);
			yield return new WaitForSeconds(6.5f);
			manager.ShowMenu (show_cleared_level);
			yield return new WaitForSeconds(0.5f);
			// WaitForSeconds runs on scaled time, so both waits must come before timeScale is set
			// to 0.
			Time.timeScale =0;
            UnityAdsHelper.ShowAd(string.Empty);
		}

		IEnumerator DropDog()
		{
			canvasSystem.SetActive (false);
			TimeCanvas.SetActive (false);
			yield return new WaitForSeconds(2.5f);
			manager.ShowMenu (show_cleared_level);
			yield return new WaitForSeconds(0.5f);
			Time.timeScale =0;
            UnityAdsHelper.ShowAd(string.Empty);
		}

		IEnumerator CarDestination()
		{
			CameraChange.SetActive (true);
			canvasSystem.SetActive (false);
			TimeCanvas.SetActive (false);
			yield return new WaitForSeconds(2.5f);
			manager.ShowMenu (show_cleared_level);
			yield return new WaitForSeconds(0.5f);
			Time.timeScale =0;
            UnityAdsHelper.ShowAd(string.Empty);
		}
	}
}
