using UnityEngine;

/// <summary>
/// A bullet that stays where it was placed and hides itself LifeTime seconds after activation.
/// </summary>
public class BulletFixed : MonoBehaviour {

	public BulletClass Bullet_Class;
	public Transform Dir;
	public bool IsRotationEffect;
	private Vector3 Old_EulerAngles;
	private bool StartShoot;

	// Use this for initialization
	void Start () {
		Bullet_Class = GetComponentInParent <BulletClass>();
		StartShoot = false;
		// The placed angle in degrees, which Update turns half round for a left-facing Dir.
		Old_EulerAngles = transform.rotation.eulerAngles;

	}
	
	// Update is called once per frame
	void Update () {
		// This runs only on the first frame after activation. A left-facing Dir (negative x scale)
		// adds 180 degrees, and a zero scale leaves the rotation unchanged.
		if (!StartShoot && IsRotationEffect) {
			Vector3 Scale = new Vector3 (Dir.localScale.x, Dir.localScale.y, Dir.localScale.z);
			if (Scale.x < 0) {

				transform.rotation = Quaternion.Euler (0, 0, 180 +  Old_EulerAngles.z);
			} else if (Scale.x > 0) {
				transform.rotation = Quaternion.Euler (0, 0, 0 + Old_EulerAngles.z);
			}
			StartShoot = true;
		}

		Timer += Time.deltaTime;

		if (Timer >= LifeTime) {
			// Both resets let a pooled bullet aim and time itself again when reused.
			Timer = 0;
			StartShoot = false;
			gameObject.SetActive (false);
		}
	}

	public float LifeTime;
	private float Timer;
}
