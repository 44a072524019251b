/*
 * Drifts an effect bullet sideways while its particles play, choosing a new random speed every
 * half second and turning it back inward at the ±7.4 x edges. Its collider stays on for
 * timeIntervals seconds and then goes off for one more second before the object deactivates. If
 * the particles stop sooner, it deactivates at once.
 */
using UnityEngine;

public class BulletRandomMove : MonoBehaviour {
		//子彈class
	public BulletClass Bullet_Class;

	
	public float speed;




	public ParticleSystem myParticle;
	private bool IsUse;
	private float timer;
	public float timeIntervals;

	public Collider2D myCollider;

	private float runtimer;
	private float runIntervals = 0.5f;
	void Start () {		
		Bullet_Class = GetComponentInParent <BulletClass>();
		myParticle = GetComponentInChildren<ParticleSystem> ();
		myCollider = GetComponent<Collider2D> ();
		IsUse = false;
	
		if (Bullet_Class !=null) {
			GetComponent<DamageObject> ().DamageValue = (int)Bullet_Class.DamageValue;
		}

	}
	
	// Update is called once per frame
	void Update () {	
		transform.position = new Vector3(transform.position.x +speed*Time.deltaTime,transform.position.y,transform.position.z);

		// IsUse is cleared on every deactivation, so the first frame after reuse restarts the
		// particles and the collider.
		if (!myParticle.isPlaying || !IsUse) {
			myParticle.Play ();
			IsUse = true;
			myCollider.enabled = true;
		}

		if (IsUse) {
			runtimer += Time.deltaTime;
			if(runtimer > runIntervals){
				runtimer = 0;
				run ();
			}
		}

		timer += Time.deltaTime;
		if (timer > timeIntervals) {
			myCollider.enabled = false;
			if (timer > timeIntervals+1) {
				timer = 0;
				IsUse = false;
				gameObject.SetActive(false);
			}


		} else {
			if(!myParticle.isPlaying){
				timer = 0;
				IsUse = false;
				gameObject.SetActive(false);
			}
		}

	}
	void run(){
		if (transform.position.x >= 7.4f) {
			speed = Random.Range (-1f, -5f);
		} else if (transform.position.x <= -7.4f) {
			speed = Random.Range (1f, 5f);
		} else {
			speed = Random.Range (5f, -5f);
		}
			}
}
