/*
 * When an Alert-tagged trigger is entered, plays the alert sound, turns on the character's hoMove
 * and sets its movement input to 1.
 */
using UnityEngine;

public class enableScript : MonoBehaviour {
    public Animator character;
    public AudioSource Alert;

	void OnTriggerEnter(Collider other)
    {
        Debug.Log(other.tag);   
       if(other.tag.Equals("Alert"))
        {
            Alert.Play();
            character.GetComponent<hoMove>().enabled = true;
            character.SetFloat("Mov Input", 1);
        }
        
    }
}
