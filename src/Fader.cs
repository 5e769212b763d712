/*
 * Fades the alpha of a GUITexture and of a renderer's material over a set time, started by FadeIn
 * or FadeOut and stepped once per frame.
 */
using UnityEngine;

public class Fader : MonoBehaviour {
	
	float fadeTimer = 0;
	float fadeDirection = 0;
	float fadeTime = 3.0f;
		
	float slowFadeTime = 3.0f;
	float quickFadeTime = 1.5f;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
		if( fadeDirection != 0 )
		{
			fadeTimer += Time.deltaTime;
		
			var fadePercentage = Mathf.Clamp01(fadeTimer / fadeTime);
		
			// FadeIn counts down: with fadeTime 3 and fadeTimer 1.5, 0.5 becomes 0.5, giving
			// GUITexture alpha 0.25 and material alpha 0.5.
			if( fadeDirection == 1)
					fadePercentage = 1-fadePercentage;
		
			SetFadeColor(fadePercentage);
		
			// The final frame already wrote the clamped end value, so stopping here leaves alpha
			// at its end.
			if( fadeTimer > fadeTime)
			{
				fadeDirection = 0;
				fadeTimer = 0;
			}
		}
	}
	
	public void FadeIn(float faderTime) {
		fadeTime = faderTime;
		fadeDirection = 1;
		fadeTimer = 0;
	}
	public void FadeOut(float faderTime) {
		fadeTime = faderTime;
		fadeDirection = -1;
		fadeTimer = 0;
	}
	
	private void SetFadeColor(float fadePercentage) {
		if(guiTexture)
		{
			var fadeColor = guiTexture.color;
			// GUITexture alpha peaks at half, while the material gets the full 0-to-1 range.
			fadeColor.a = fadePercentage*0.5f;
			guiTexture.color = fadeColor;
		}
		if(renderer)
		{
			var fadeColor = renderer.material.color;
			fadeColor.a = fadePercentage;
			renderer.material.color = fadeColor;
		}
		
	}
}
