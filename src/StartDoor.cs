using UnityEngine;

public class StartDoor : MonoBehaviour {

    public UnityAds Door_Click;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnMouseDown()
    {
        // Starts the door action, then hides TT.
        Door_Click.startDoor();
        Door_Click.TT.gameObject.SetActive(false);
    }
}
