/*
 * Starts an analytics session if one is found in the scene. When the timer's game-over flag is
 * set, puts every listed character into its death state. Entering an Alert trigger plays the alert
 * and sets each character's movement input.
 */
using UnityEngine;

public class PlayerScript : MonoBehaviour {
    public Animator[] characterAnimator;      
    public AudioSource Alert;                
	// Use this for initialization
	void Start ()
	{
		Sdkbox.GoogleAnalytics instance = GameObject.FindObjectOfType<Sdkbox.GoogleAnalytics>();
		if (instance != null) {
			instance.startSession();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Timer.isGameOver == true) {    
            for (int i = 0; i < characterAnimator.Length; i++) {
                characterAnimator[i].SetBool("death", true);
                characterAnimator[i].GetComponent<hoMove>().Stop();
            }
            // Clearing the shared flag makes the death step run once for each time the flag is
            // set.
            Timer.isGameOver = false;
        }

	}
	void OnTriggerEnter(Collider other)
	{
		Debug.Log (other.tag);
		if (other.tag.Equals("Alert")) 
		{
			Alert.Play();
			for (int i = 0; i < characterAnimator.Length; i++)
			{
				characterAnimator[i].SetFloat("Mov Input", 1);
			}

		}
	}
}
