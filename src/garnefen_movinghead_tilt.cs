using UnityEngine;

public class garnefen_movinghead_tilt : MonoBehaviour {

	private float randomtilt;
	
	// Use this for initialization
	void Start () {

		randomtilt = Random.Range(0f, 1000f);
	}
	
	// Update is called once per frame
	void Update () {

		// Tilts ±20 degrees; the random phase keeps heads out of step.
		float tiltAngle = Mathf.Sin(Time.time+randomtilt) * 1.0f * 20;
		transform.localRotation = Quaternion.Euler(tiltAngle, 0, 0);
	
	}
}
