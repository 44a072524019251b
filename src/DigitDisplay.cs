using UnityEngine;

public class DigitDisplay : MonoBehaviour {

	/// <summary>
	/// Nothing in this class reads these arrays.
	/// </summary>
	public Sprite[] digitSprites;
	public string[] digitChars;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
