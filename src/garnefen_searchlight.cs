using UnityEngine;

public class garnefen_searchlight : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		Transform target = GameObject.Find("tekst_priester_center").transform;

		Quaternion prevRot = transform.rotation;
		transform.LookAt(target);

		Quaternion newRot = transform.rotation;
		// Covers 90% of the remaining angle per step, close to a snap.
		transform.rotation = Quaternion.Slerp(prevRot,newRot,0.9f);
	}
}
