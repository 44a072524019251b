/*
 * Copies the main camera's position and orthographic size onto this camera every frame. resetPos
 * does the same copy once, so a caller can sync it right before disabling this script.
 */
using UnityEngine;

public class CameraSizeFollow : MonoBehaviour {

	public Camera TargetCamera;
    Camera myCamera;
	// Use this for initialization
	void Awake () {
        TargetCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        myCamera = GetComponent<Camera>();
	}
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
        myCamera.transform.position = TargetCamera.transform.position;
        myCamera.orthographicSize = TargetCamera.orthographicSize;
	}

    public void resetPos()
    {
        myCamera.transform.position = TargetCamera.transform.position;
        myCamera.orthographicSize = TargetCamera.orthographicSize;
    }
}
