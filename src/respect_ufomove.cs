using UnityEngine;

public class respect_ufomove : MonoBehaviour {

	public float speed = -1.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void FixedUpdate () {

		// Moves along local X; the negative default heads toward local -X.
		transform.Translate(speed * Time.fixedDeltaTime,0,0);

	}
}
