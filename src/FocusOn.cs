using UnityEngine;

/// <summary>
/// On the main camera: slides the camera to one of the town's places, enabled only while it
/// moves. ButtonDad opens the shop or blacksmith panel once this disables itself on arrival; at
/// the bar and the endless tower the arrival asks to confirm entering, as a tap on the building does.
/// </summary>
public class FocusOn : MonoBehaviour {
	/// <summary>Camera x of each place: 0 shop, 1 blacksmith, 2 bar, 3 endless tower.</summary>
	public float[] destinations;

	private int destination;
	private bool confirmOnArrival;

	public void setDesAndMoveAndPopout (int dest, int popoutIndex) {
		setDesAndMove (dest);
		confirmOnArrival = false;
	}

	public void setDesAndMove (int dest) {
		destination = dest;
		confirmOnArrival = true;
		GetComponent<Rigidbody2D> ().Sleep ();
		enabled = true;
	}

	void Update () {
		Vector3 pos = transform.position;
		pos.x = Mathf.Lerp (pos.x, destinations [destination], 0.2f);
		if (Mathf.Abs (pos.x - destinations [destination]) < 0.01f) {
			pos.x = destinations [destination];
			enabled = false;
			if (confirmOnArrival)
				GameObject.Find ("UGUI/LoadLevelPopout").GetComponent<LoadLevelPopout> ().popoutConfirm (destination);
		}
		transform.position = pos;
	}
}
