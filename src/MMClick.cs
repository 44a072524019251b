/*
 * Opens the merchant shop page when this object is clicked and turns off non-UI background clicks
 * while the shop is open.
 */
using UnityEngine;

public class MMClick : MonoBehaviour {

    MysteriousMerchant MM;
    BackGroundControl BGC;

    private void Awake() {
        MM = GameObject.Find("UGUI").GetComponent<MysteriousMerchant>();
        BGC = GameObject.Find("Background").GetComponent<BackGroundControl>();
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown() {
        // Clicks are ignored while time is paused at a timeScale of 0.
        if(Time.timeScale > 0) {
            MM.openShopPage();
            BGC.enableNonUIClick = false;
        }
    }
}
