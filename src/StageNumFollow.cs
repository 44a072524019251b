/*
 * Each frame, copies the target's scale and sprite colour onto this object, so it mirrors any
 * scale or colour animation on the target.
 */
using UnityEngine;

public class StageNumFollow : MonoBehaviour {

	public GameObject Target;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        this.transform.localScale = Target.transform.localScale;
        this.GetComponent<SpriteRenderer>().color = Target.GetComponent<SpriteRenderer>().color;
	}
}
