using UnityEngine;

public class TowerAnim : MonoBehaviour {

	/// <summary>
	/// Plays the tower's animation; the show calls it as the earth part starts.
	/// </summary>
	public void StartAnimation () {
		animation.Play();
	}
}
