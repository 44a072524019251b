using UnityEngine;

public class New_S : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Fixed world offset from the parent slot, so it follows the slot while scrolling.
        transform.position = new Vector3(0.14f, -0.2f, 0) + transform.parent.transform.position;
	}
}
