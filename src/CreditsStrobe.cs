/*
 * Sets this object's light to 8 at each new sixteenth of a 7.741935-second bar in the main
 * object's music, then fades it 5% per frame.
 */
using UnityEngine;


public class CreditsStrobe : MonoBehaviour
{
	private AudioSource music;
	private int curBeat;
	
	private void Start()
	{
		music = GameObject.Find("_MAINOBJECT").audio;
	}
	
	private void Update()
	{
		var barLength = 7.741935f;
		var spb = barLength / 16f;
		var musicTime = music.time;
		var musicBeat = Mathf.FloorToInt(musicTime / spb);
		
		if(musicBeat > curBeat)
		{
			curBeat = musicBeat;
			light.intensity = 8f;
		}
		
		light.intensity *= 0.95f;
	}
}
