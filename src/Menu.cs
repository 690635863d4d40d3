using UnityEngine;

public class Menu : MonoBehaviour
{
	// An open menu shows its own object; a closed one hides it.
	public bool IsOpen
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive (value); }
	}
}
