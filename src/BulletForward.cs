/*
 * Moves a pooled bullet along a direction fixed on its first active frame, and deactivates it with
 * an explosion once it leaves a set rectangle. On that first frame, the sign of Dir's x scale
 * mirrors the sprite and picks the sign of the horizontal step. When IsLookPlayer is set, the
 * bullet instead aims once at the player's mid-height and then moves along its own up axis. hide
 * clears both one-shot flags, so a reused bullet picks its direction again.
 */
using UnityEngine;

public class BulletForward : MonoBehaviour {
	//子彈class
	public BulletClass Bullet_Class;

	public Transform Dir;
	public float speed;
	public bool IsWorld;
	private float s_speed;
	public bool IsLookPlayer;
	private bool IsLook;

	private bool StartShoot;

	public Vector3 Direction;
	private Vector3 tempDirection;
	private Vector2 LockBorderX;
	private Vector2 LockBorderY;
	private Transform target;

	void Awake(){
		target = GameObject.Find ("View/Player").transform;
	}

	void Start () {		
		Bullet_Class = GetComponentInParent <BulletClass>();
		// Each bound is a (min, max) pair: y runs from -3 to 6.5 and x from -8.8 to 8.8, in world
		// units.
		LockBorderY = new Vector2 (-3f, 6.5f);
		LockBorderX = new Vector2 (-8.8f, 8.8f);
		IsLook = false;
		StartShoot = false;
		if (Bullet_Class !=null) {
			GetComponent<DamageObject> ().DamageValue = (int)Bullet_Class.DamageValue;
		}


	}

	// Update is called once per frame
	void Update () {	
		if (!StartShoot) {
			Vector3 Scale = new Vector3 (Dir.localScale.x, Dir.localScale.y, Dir.localScale.z);
			// A negative x scale gives a positive x step and a positive scale a negative one; a
			// zero scale sets neither and keeps the last tempDirection.
			if (Scale.x < 0) {
	
				transform.localScale = new Vector3 (-Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				tempDirection = new Vector3 (Mathf.Abs (Direction.x) * 1, Direction.y * Scale.y, Direction.z * Scale.z);
			} else if (Scale.x > 0) {

				transform.localScale = new Vector3 (Mathf.Abs (transform.localScale.x), transform.localScale.y, transform.localScale.z);
				tempDirection = new Vector3 (Mathf.Abs(Direction.x)*-1,Direction.y*Scale.y,Direction.z*Scale.z);
			}
			StartShoot = true;
		}
		if (!IsLook && IsLookPlayer) {
			IsLook = true;
			tempDirection = Vector3.up;
			LookAt ();

		}
		if (!IsLookPlayer) {
			if (IsWorld) {
				transform.Translate(tempDirection*speed,Space.World);
			} else {
				transform.Translate(tempDirection*speed,transform);
			}
		} else {
			// The step is speed units per frame, with no Time.deltaTime, and after aiming it runs
			// along the local up axis that LookAt turned toward the target.
			transform.Translate(tempDirection*speed,transform);
		}
		LockBorder ();
	}
	//A feature for Bullet that can let the Bullet move in the screen and will be release when out of screen
	private void LockBorder(){
		if (transform.position.y < LockBorderY.x || transform.position.y > LockBorderY.y || transform.position.x < LockBorderX.x || transform.position.x > LockBorderX.y ) {	

		
			hide ();
		}

	}

	private void hide(){
		IsLook = false;
		StartShoot = false;
		GetComponent<DamageObject> ().addExplode ();

		gameObject.SetActive (false);
	}

	public void LookAt(){
		enabled = true;
		gameObject.SetActive (true);
		//產生角度
		CharacterBehavior TargetBehavior = target.GetComponent <CharacterBehavior>();
		// The aim point sits half the target's Height above its position, so a target at y 0 with
		// Height.y 2 is aimed at y 1.
		Vector3 targetPos = new Vector3(target.position.x,target.position.y+TargetBehavior.Height.y/2,target.position.z);
		Vector3 temDir = (targetPos - transform.position).normalized;
		float angle = Mathf.Atan2 (temDir.y, temDir.x) * Mathf.Rad2Deg;
		Quaternion newDir = new Quaternion ();
		// Atan2 measures from +x, and the 90 degree offset turns the sprite's up axis onto that
		// direction, so a target straight to the right (0°) gives rotation -90.
		newDir.eulerAngles = new Vector3 (0, 0, angle-90);

		transform.rotation = newDir;
	}
}
