/*
 * Pages through five level panels with next and previous buttons, keeping level_count in step with
 * the panel that is shown. Each step hides the panel it leaves and shows the next one. The
 * previous button is hidden on page 1 and the next button on page 5, and back returns every object
 * to page 1.
 */
using UnityEngine;

public class ChooseLevel : MonoBehaviour 
{
	public GameObject level_1;
	public GameObject level_2;
	public GameObject level_3;
	public GameObject level_4;
	public GameObject level_5;
	public GameObject previous;
	public GameObject next;
	/// <summary>
	/// The page index, from 1 as the scene starts; back() sets it to 1 again.
	/// </summary>
	int level_count = 1;

	// Use this for initialization
	void Start ()
	{	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void NextLevel()
	{
		level_count += 1;
		// Going from page 1 to 2 is the only step that shows the previous button again, and 4 to 5
		// the only one that hides next.
		if (level_count == 2) 
		{
			level_1.SetActive (false);
			level_2.SetActive (true);
			previous.SetActive (true);
		}
		else if (level_count == 3)
		{
			level_2.SetActive (false);
			level_3.SetActive (true);
		}
		else if (level_count == 4)
		{
			level_3.SetActive (false);
			level_4.SetActive (true);
		}
		else if (level_count == 5) 
		{
			level_4.SetActive (false);
			level_5.SetActive (true);
			next.SetActive (false);
		}
		Debug.Log (level_count);
	}

	public void PreviousLevel()
	{
		level_count -= 1;
		// Each branch undoes the matching step in NextLevel; for example, going from 5 to 4 shows
		// level_4, hides level_5 and brings back the next button.
		if (level_count == 1) 
		{
			level_1.SetActive (true);
			level_2.SetActive (false);
			previous.SetActive (false);
		}
		else if (level_count == 2)
		{
			level_2.SetActive (true);
			level_3.SetActive (false);
		}
		else if (level_count == 3)
		{
			level_3.SetActive (true);
			level_4.SetActive (false);
		}
		else if (level_count == 4) 
		{
			level_4.SetActive (true);
			level_5.SetActive (false);
			next.SetActive (true);
		}
		Debug.Log (level_count);
	}
		
	public void back()
	{
		level_1.SetActive (true);
		level_2.SetActive (false);
		level_3.SetActive (false);
		level_4.SetActive (false);
		level_5.SetActive (false);
		previous.SetActive (false);
		next.SetActive (true);
		level_count = 1;
	}


}
