/*
 * Turns the child light off on one step of a repeating three-step cycle of music time, and on
 * otherwise.
 */
using UnityEngine;

public class TimedLight : MonoBehaviour
{
	public int toggleOffBeat;
	AudioSource music;

	// Use this for initialization
	void Start ()
	{
		music = GameObject.Find("_MAINOBJECT").audio;
	}
	
	// Update is called once per frame
	void Update ()
	{
		float beatTimeLength = 7.741935f;
		float smallestTimeStep = beatTimeLength / 16.0f;
		
		float currentMusicTime = music.time;
		
		int gridTimeStep = Mathf.FloorToInt(currentMusicTime / smallestTimeStep);
		int beatLimit = 3;
		// E.g. at 1.0 s, steps of 0.484 give grid step 2 and beat 3. A toggleOffBeat outside 1 to
		// 3 leaves the light on.
		int currentBeat = gridTimeStep % beatLimit + 1;

		if (currentBeat == toggleOffBeat)
		{
			GetComponentInChildren<Light>().enabled = false;
		}
		else
		{
			GetComponentInChildren<Light>().enabled = true;
		}
	}
}
