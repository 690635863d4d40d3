/*
 * Keeps the Player's hoMove component off from the start of the scene and turns it on when a
 * collider tagged Player enters this trigger.
 */
using UnityEngine;
using System.Collections;

public class EnableDisable : MonoBehaviour {
    public GameObject Player;

	// Use this for initialization
	void Start () {
        Player.GetComponent<hoMove>().enabled = false;
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player") == true)
        {
            Player.GetComponent<hoMove>().enabled = true;
        }
    }
	
	// Update is called once per frame
	void Update () {
	}
    IEnumerator waitSome()
    {

        yield return new WaitForSeconds(2.5f);
        Player.GetComponent<hoMove>().enabled = true;

    }

}
