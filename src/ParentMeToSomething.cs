using UnityEngine;

public class ParentMeToSomething : MonoBehaviour {

	public Transform parentTransform;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Copies position only; rotation and scale stay this object's own.
		transform.position = parentTransform.position;
	}
}
