using UnityEngine;

/// <summary>
/// A homing bullet. It turns toward the player every frame for FollowTime seconds, then hides.
/// </summary>
public class BulletFollow : MonoBehaviour {
	//子彈class
	public BulletClass Bullet_Class;


	public float speed;



	public Transform target;

	public float Timer;
	public float FollowTime;


	void Awake(){
		Bullet_Class = GetComponentInParent <BulletClass>();
		target = GameObject.Find ("View/Player").transform;
	}

	// Use this for initialization
	void Start () {
		if (Bullet_Class !=null) {
			GetComponent<DamageObject> ().DamageValue = (int)Bullet_Class.DamageValue;
		}
	}
	
	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;
		if (Timer < FollowTime) {
			LookAt ();
		}else{
			hide ();
		}
		// speed is in units per frame and is not multiplied by deltaTime.
		transform.Translate(Vector3.up*speed,transform);		
		LockBorder ();
	}
	//A feature for Bullet that can let the Bullet move in the screen and will be release when out of screen
	private void LockBorder(){
		// The bounds are ±7.4 on x and ±4.6 on y.
		if (transform.position.x > 7.4f || transform.position.x < -7.4f ) {	
			hide ();
		}
		else if (transform.position.y < -4.6f || transform.position.y >4.6f) {	
			hide ();
		}
	}

	private void hide(){
		gameObject.SetActive (false);
		gameObject.GetComponent<DamageObject>().addExplode();
		// Resetting the timer gives a reused bullet the full FollowTime again.
		Timer = 0;
	}

	public void LookAt(){
		enabled = true;
		gameObject.SetActive (true);
		//產生角度

		Vector3 temDir = (target.position - transform.position).normalized;
		float angle = Mathf.Atan2 (temDir.y, temDir.x) * Mathf.Rad2Deg;
		Quaternion newDir = new Quaternion ();
		// Atan2 measures from +x, and subtracting 90 points local up, the axis Translate moves
		// along, at the player. A target straight to the right gives angle 0 and a rotation of
		// -90.
		newDir.eulerAngles = new Vector3 (0, 0, angle-90);

		transform.rotation = newDir;
	}
}
