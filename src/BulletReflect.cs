/*
 * Moves a bullet along its local up axis at 0.01 units per frame. On crossing the ±7.4 x or ±4.6 y
 * edges, it pulls the bullet back inside and turns it 125 degrees. After more than hitNum turns,
 * it explodes and deactivates, resetting its count and rotation for reuse.
 */
using UnityEngine;

public class BulletReflect : MonoBehaviour {
	public BulletClass Bullet_Class;


	private float speed;
	private float s_speed;
	public int hitNum;
	private int currentNum;


	// Use this for initialization
	void Start () {
		Bullet_Class = GetComponentInParent <BulletClass>();
		if (Bullet_Class !=null) {
			GetComponent<DamageObject> ().DamageValue = (int)Bullet_Class.DamageValue;
		}

	
	}
	
	// Update is called once per frame
	void Update () {
		speed = 0.01f;
		speed = Mathf.Clamp (speed, 0, 0.25f);
		transform.Translate (Vector3.up * speed, transform);
		LockBorder ();
	}

	//A feature for Bullet that can let the Bullet move in the screen and will be release when out of screen
	private void LockBorder(){
		if(transform.position.x > 7.4f || transform.position.x < -7.4f){

			hitWall ();
			// With hitNum 2, the third wall contact brings currentNum to 3 and hides the bullet.
			if(currentNum>hitNum){
				hide ();
			}
			

		}
		if(transform.position.y < -4.6f || transform.position.y >4.6f){

			hitWall ();
			if(currentNum>hitNum){
				hide ();
			}


		}
	}

	private void hide(){
		currentNum = 0;
		GetComponent<DamageObject> ().addExplode ();
		transform.rotation = Quaternion.identity;
		gameObject.SetActive (false);
	}

	private void hitWall(){
		if(transform.position.x > 7.4f){

			// Placing the bullet 0.1 inside the edge starts its new heading within the bounds.
			transform.position = new Vector3(7.3f,transform.position.y,transform.position.z);

		}
		if(transform.position.x < -7.4f){

			transform.position = new Vector3(-7.3f,transform.position.y,transform.position.z);


		}
		if(transform.position.y < -4.6f){

			transform.position = new Vector3(transform.position.x,-4.5f,transform.position.z);

		}
		if(transform.position.y >4.6f){

			transform.position = new Vector3(transform.position.x,4.5f,transform.position.z);

		}
		
		currentNum += 1;
		Quaternion newDir = Quaternion.identity;
		newDir.eulerAngles = new Vector3 (0, 0, transform.rotation.eulerAngles.z+125);
		transform.rotation = newDir;
	}
}
