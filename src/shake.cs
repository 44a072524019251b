/*
 * Jitters the object's x position around a saved position, then restores it. Each ShakeIt overload
 * arms the shared state and enables the component, either at once or after a coroutine delay.
 * While enabled, Update runs shakeTarget every frame. Past half the duration the amplitude shrinks
 * each frame. At the end, the camera is recentred or the player is pushed, and the component
 * disables itself.
 */
using UnityEngine;
using System.Collections;

public class shake : MonoBehaviour {

	/// <summary>
	/// The three-argument ShakeIt overwrites this, so later shakes keep that power.
	/// </summary>
	float shakeConst = 0.2f;
	float shakeCoefficient = 1.05f;
	Vector3 TargetPos;
	bool shakeSwitch;
	float shakeBreadth;
	float Timer;
	float TargetTime;



	// Use this for initialization
	void Start () {
		Timer = 0;
		TargetTime = 0.5f;

	}
	
	// Update is called once per frame
	void Update () {
		shakeTarget (this.transform);

	}

	public void ShakeIt()
	{
		Timer = 0;
		TargetTime = 0.2f;

		shakeSwitch = true;
		shakeBreadth = shakeConst;
		TargetPos = this.transform.position;
		this.enabled = true;
	}

	public void ShakeIt( float duration)
	{
		Timer = 0;
		TargetTime = duration;
		
		shakeSwitch = true;
		shakeBreadth = shakeConst;
		TargetPos = this.transform.position;
		this.enabled = true;
	}


	
	void shakeTarget(Transform Traget)
	{
		if (shakeSwitch == true) {
			// Random.Range(0, 2b) - b gives an offset between -b and b, so with b = 0.2 x lands
			// within 0.2 of TargetPos.
			Traget.position = new Vector3 (TargetPos.x + Random.Range (0, shakeBreadth * 2) - shakeBreadth, TargetPos.y, TargetPos.z);
			
			Timer += Time.deltaTime;
			
			if (Timer >= TargetTime) {
				

				shakeBreadth = 0;
				shakeSwitch = false;
				this.transform.position = TargetPos;
				
				// The camera goes to x = 0, y = 0 rather than to TargetPos, and keeps its z.
				if (this.gameObject.tag == "MainCamera") {
					this.transform.position = new Vector3 (0, 0, this.transform.position.z);
				} else if (this.gameObject.tag == "Player") {
					GetComponent<Rigidbody2D> ().AddForce (new Vector2 (1,1));
				}
				this.enabled = false;

				
			} else if (Timer > TargetTime / 2) {
				// This shrinks per frame, not per second: ten frames at 1.05 leave about 0.61 of
				// the breadth.
				shakeBreadth = shakeBreadth / shakeCoefficient;
			}
		}
	}

	public void ShakeIt( float StartTime, float continued, float Power)
	{
		
		TargetTime = continued;
		Timer = 0;
		shakeConst = Power;

		// Timer and TargetTime are set now, but the shake only starts after the wait.
		StartCoroutine (DelayShake (StartTime));
		
	}


	
	IEnumerator DelayShake(float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		
		shakeSwitch = true;
		shakeBreadth = shakeConst;
		TargetPos = this.transform.position;
		this.enabled = true;
		
	}
}
