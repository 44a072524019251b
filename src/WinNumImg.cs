/*
 * Holds an array of sprite renderers in WinDisplay, and its Start and Update are empty.
 */
using UnityEngine;

public class WinNumImg : MonoBehaviour {

	public SpriteRenderer[] WinDisplay;

	void Start () {
	
	}

	void Update () {
	
	}
}
