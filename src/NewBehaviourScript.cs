using UnityEngine;

/// <summary>
/// An empty behaviour that has no effect when attached to an object.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
