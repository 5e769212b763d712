using UnityEngine;

public class DancingVehicle : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		if( animation )
		{
			// The clip plays at 0.96774 of normal speed, slightly slowed.
			animation["Take 001"].speed = 0.96774f;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
