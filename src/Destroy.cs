using UnityEngine;
public class Destroy : MonoBehaviour {
	// Use this for initialization
	void Start () {
	    // Removes the object one second after it spawns.
	    UnityEngine.Object.Destroy(gameObject,1);
	}

	// Update is called once per frame
	void Update () {
	}
}
