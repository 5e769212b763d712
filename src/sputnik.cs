using UnityEngine;

public class sputnik : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void FixedUpdate () {

		// Rises 3 units per second in world space while spinning 25 degrees per second.
		transform.position += new Vector3(0,3f * Time.fixedDeltaTime,0);

		transform.Rotate(0,25f * Time.fixedDeltaTime,0);
	}
}
