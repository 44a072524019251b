/*
 * Holds an array of UI images in Display, and its Start and Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyImageControl : MonoBehaviour {

	public Image[] Display;

	void Start () {
	
	}

	void Update () {
	}
}
