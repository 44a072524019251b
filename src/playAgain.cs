using UnityEngine;

public class playAgain : MonoBehaviour {

    public Collider2D myCol;

	// Use this for initialization
	void Start () {
        // The collider is enabled only after 2 seconds, so an early tap cannot restart the game.
        Invoke("showCollider", 2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void showCollider()
    {
        myCol.enabled = true;
    }

    void OnMouseDown()
    {
        // A tap reloads scene 0.
        Application.LoadLevel(0);
    }
}
