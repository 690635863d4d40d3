using UnityEngine;

public class Arrow : MonoBehaviour
{

	public Transform target;

	// Use this for initialization
	void Start ()
	{

	}

	void OnEnable ()
	{
	}

	// Update is called once per frame
	void Update ()
	{
		if (target != null) {
				Vector3 targetposition = target.position;
				// Keeps the arrow's own height so it turns only around the vertical axis.
				transform.LookAt(new Vector3 (targetposition.x, transform.position.y, targetposition.z));
		}
	}
	void objectiveCallBack (GameObject obj){
	}
	void OnDisable()
	{
	}
}
