using UnityEngine;

/// <summary>
/// Turns by fixed degrees per fixed step, not scaled by time.
/// </summary>
public class garnefen_rotationball : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//rotateIT
		transform.Rotate(0.35f,-0.3f,0.2f);

	}
}
