/*
 * CheckTrigger returns true once per threshold, when currentTime, refreshed from the AudioSource
 * by UpdateTimer, reaches seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimedEvents : MonoBehaviour
{
	public float currentTime = 0;

	List<float> pastEvents = new List<float>();

	// Use this for initialization
	void Start ()
	{
		pastEvents.Clear();
	}

	public void UpdateTimer()
	{
		currentTime = audio.time;
	}

	public bool CheckTrigger(float seconds)
	{
		if (currentTime >= seconds)
		{
			foreach (float x in pastEvents)
			{
				if (x == seconds)
				{
					return false;
				}
			}

			
			pastEvents.Add(seconds);
			return true;
		}

		return false;
	}
}
