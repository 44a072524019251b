using UnityEngine;

/// <summary>
/// Sits beside a hero's Spine figure on the choose screen; a tap on the hero plays the click sound
/// that the start screen plays.
/// </summary>
public class SpineController : MonoBehaviour {
	public void PlayClickSE () {
		GameObject.Find ("AudioSource").GetComponent<AudioManager> ().SEPlayOneShot (88);
	}
}
