using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Does the part of one animation clip that scripts depend on: the idle state keeps the held
/// behaviours off; when the clip's trigger is set on the object's Animator, the Animator takes it,
/// the clip turns them on and calls each of its events at its time, until an "end" trigger.
/// </summary>
public class Clip : MonoBehaviour {

	public string trigger = "show";
	public Behaviour[] held = new Behaviour[0];
	public float[] times = new float[0];
	public Action[] events = new Action[0];
	bool ended;

	void Start () {
		foreach (Behaviour b in held) {
			b.enabled = false;
		}
	}

	void Update () {
		if (GetComponent<Animator> ().parameters.Remove (trigger)) {
			ended = false;
			StartCoroutine (Play ());
		}
		// The "end" trigger takes the Animator to the clip's last state: the events still due don't run.
		if (GetComponent<Animator> ().parameters.Remove ("end")) {
			ended = true;
		}
	}

	IEnumerator Play () {
		foreach (Behaviour b in held) {
			b.enabled = true;
		}
		float at = 0;
		for (int i = 0; i < times.Length; i++) {
			yield return new WaitForSeconds (times [i] - at);
			at = times [i];
			if (ended) {
				yield break;
			}
			events [i] ();
		}
	}
}
