using UnityEngine;

public class garnefen_camera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Searched every step; a missing object throws each time.
		Transform target = GameObject.Find("hoer_center").transform;

		Quaternion prevRot = transform.rotation;
		transform.LookAt(target);

		Quaternion newRot = transform.rotation;
		// Each step covers 30% of the remaining angle toward the target.
		transform.rotation = Quaternion.Slerp(prevRot,newRot,0.3f);
	}
}
