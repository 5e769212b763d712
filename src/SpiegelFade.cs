using UnityEngine;

public class SpiegelFade : MonoBehaviour {

	float value = 0;

	float valueSpeed = 0;

	bool fade = false;

	
	// Use this for initialization
	void Start ()
	{

	}

	public void FadeIn(){
		fade = true;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		if(fade){
			// Speed gains 0.1 per second but loses 0.6% per step. With a 0.02 s step it levels
			// near 0.33.
			valueSpeed += 0.1f * Time.fixedDeltaTime;
			valueSpeed *= 0.994f;
			value += valueSpeed * Time.fixedDeltaTime;

			renderer.material.SetFloat("_FadeParam",value);
		}
	}
}
