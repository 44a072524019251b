using UnityEngine;

/// <summary>
/// On the leave dialog's Yes and No buttons: enlarge grows the button in, shrink hides it at once.
/// Once a button has grown, a second Escape may cancel the dialog (LeaveGame.setEnableShrink).
/// </summary>
public class Enlarge : MonoBehaviour {
	private bool growing;

	void Update () {
		if (growing) {
			transform.localScale = Vector3.Lerp (transform.localScale, Vector3.one, 0.3f);
			if (transform.localScale.x >= 0.99f) {
				transform.localScale = Vector3.one;
				growing = false;
				GetComponentInParent<LeaveGame> ().setEnableShrink (true);
			}
		}
	}

	public void enlarge () {
		transform.localScale = Vector3.zero;
		growing = true;
	}

	public void shrink () {
		growing = false;
		transform.localScale = Vector3.zero;
	}
}
