/*
 * Pans the camera sideways by dragging, flings it with leftover momentum on release, and clamps it
 * between two borders. Input is read only while building entry is enabled and avoidMulticlicking
 * is false, but clamping runs every frame.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {

	private Rigidbody2D RB;

	private Vector3 mousePos;

	private Vector3 originalPos;

	private float mouseXPos;

	private float diff;

	private float originalXPos;

	public float leftBoarder; //camera move limitation
	public float rightBoarder; //camera move limitation


	private GlobalTransmitter GT;

	private bool avoidMulticlicking= false; //when houses popout, prevent multiple enter

	private int memoryIndex = 0;
	private float[] memoryPos = new float[10];

	void Start () {
		RB = GetComponent<Rigidbody2D>();
		GT = GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
	}

	void Update () {

		if(GT.getEnableBuildingEntering()&&!avoidMulticlicking){
			
			var _currentMousePos = Input.mousePosition;
			
			memoryPos[memoryIndex] = _currentMousePos.x;
			memoryIndex++;
			if(memoryIndex>=memoryPos.Length){
				memoryIndex = 0;
			}

			if (Input.GetMouseButtonDown(0)) {
				// The rewind makes the frame after the press write slot 0, and Sleep cancels any
				// fling still running.
				memoryIndex = 0;
				RB.Sleep();
				originalPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				originalXPos = originalPos.x;
			}
			if (Input.GetMouseButton(0)){
				mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				mouseXPos = mousePos.x;
				// Example: a press at world x 5 with the finger now mapping to 4 moves the camera
				// +1, so the grabbed point sits under the finger again.
				diff = originalXPos - mouseXPos;
				transform.position += new Vector3(diff,0,0);
				mouseXPos = originalXPos;
			}
			if(Input.GetMouseButtonUp(0)){
				float _nowPosition_X = Input.mousePosition.x;
				// Uses screen pixels since slot 0 was last written, at most ten frames back. For
				// example, slot 0 at 300 and release at 250 push with force +50.
				float _xInerta = memoryPos[0]- _nowPosition_X;
				RB.AddForce(new Vector2(_xInerta*1f,0));
			}
		}

		// to prevent camera move infinitely
		if(transform.position.x<=leftBoarder){
			RB.Sleep();
			transform.position = new Vector3(leftBoarder,transform.position.y ,transform.position.z);
		}
		else if(transform.position.x>=rightBoarder){
			RB.Sleep();
			transform.position = new Vector3(rightBoarder, transform.position.y , transform.position.z);
		}
	}

	public void setAvoidMulticlicking(bool b, string caller){
		print(caller+" sets avoidMulticlicking to "+b);
		avoidMulticlicking = b;
	}
}
