using UnityEngine;

public class garnefen_movinghead_pan : MonoBehaviour {
	
	private float randompan;
	
	// Use this for initialization
	void Start () {
	
		randompan = Random.Range(0f, 1000f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	  // Swings ±40 degrees; the random phase keeps heads out of step.
	  float panAngle = Mathf.Cos(Time.time+randompan) * 0.8f * 50;
		transform.localRotation = Quaternion.Euler(0, panAngle, 0);

	}
}
