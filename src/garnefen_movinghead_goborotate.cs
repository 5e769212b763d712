using UnityEngine;

public class garnefen_movinghead_goborotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fixed degrees per frame, so spin speed follows the frame rate.
		transform.Rotate(0f,0f,-1.2f);
	}
}
