/*
 * Moves this object with the player, but on each axis only while the player is inside a band: x
 * between -1.36 and 1.36, y between -1 and 1. Outside the band, the last in-band value holds.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {

    Transform Player;
	// Use this for initialization
	void Start () {
        Player = GameObject.Find("View/Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
        if (Player != null)
        {
            if (Player.position.x > -1.36f && Player.position.x < 1.36f) { 
            this.transform.position = new Vector3(Player.position.x, this.transform.position.y, this.transform.position.z);
            }
        }
        if (Player != null && Player.position.y < 1f && Player.position.y > -1f)
        {
            this.transform.position = new Vector3(this.transform.position.x, Player.position.y, this.transform.position.z);
        }
    }
}
