using UnityEngine;

public class DestroySu : MonoBehaviour {

	public CharacterBehavior charBehavior;
	public float Life = 0;
	private float Timer = 0;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;
		// Once Timer reaches Life, every later frame deducts twice the current HP.
		if (Timer >= Life) {
			charBehavior.DeductionHP((int)charBehavior.CurrentHP * 2);
		}
	}
}
