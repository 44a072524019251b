/*
 * Pops a panel open by easing its scale toward one and closes it by easing toward zero; the mask
 * image is shown only while the panel opens. The public methods log the caller and set the
 * direction flags, and Update does the easing.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopoutScale : MonoBehaviour {
    private delegate void PassingFunc();

    /// <summary>
    /// When set, the panel starts collapsed at scale zero until enablePopout is called.
    /// </summary>
    public bool CloseAtStart;
    private bool enableScale, enableClose;
    public Image mask;
    private PassingFunc mypf;

    // Use this for initialization
    void Start () {
        if (CloseAtStart)
            transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
	    if(enableScale) {
            //This smooths out the scaling.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one, 0.15f);
            // Easing 15% of the gap per frame never quite reaches 1, so the scale snaps once x
            // passes 0.95. From zero that takes 19 frames (1 − 0.85^19 ≈ 0.954).
            if (transform.localScale.x >= 0.95) {
                transform.localScale = Vector3.one;
                enableScale = false;
            }
        }
        if(enableClose) {
            //This smooths out the scaling.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.zero, 0.15f);
            if (transform.localScale.x <= 0.05) {
                transform.localScale = Vector3.zero;
                enableClose = false;
            }
        }
    }

    public void enablePopout(string caller) {
        print(caller + " enables popout");
        mask.enabled = true;
        // Each opener clears the other flag, so the two easings never pull against each other in
        // the same frame.
        enableClose = false;
        enableScale = true;
    }

    public void closePopout(string caller) {
        print(caller + " closes popout");
        mask.enabled = false;
        enableScale = false;
        enableClose = true;
    }

    public void closeImmediately(string caller) {
        print(caller + " closes popout immediately");
        transform.localScale = Vector3.zero;
        // Skips the easing and clears both flags, so no running animation reopens the panel or
        // keeps shrinking it.
        mask.enabled = enableScale = enableClose = false;
    }
}
