using UnityEngine;

/// <summary>
/// Spins 0.3 degrees per fixed step, not scaled by time.
/// </summary>
public class garnefen_rotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		//rotateIT
		transform.Rotate(0,-0.3f,0);

	}
}
