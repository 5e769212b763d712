using UnityEngine;

public class garnefen_campfire : MonoBehaviour {

	float	lightint;

	int i;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Picks a new intensity every sixth fixed step and holds it in between.
		if (i<5){
			i++;
		} else {
			lightint = Random.Range(0.6f,2f);
			i = 0;
		}		

	light.intensity = lightint;

	}
}
