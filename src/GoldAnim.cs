/*
 * Animates a pooled coin. AddGold throws it upward under 2D physics, and it spins every frame.
 * Once below y −3.5 it is frozen in place. After DelayTime (1.2 s) it glides to the object
 * "GoldTargetPos" and deactivates when its y passes 4, which returns it to GoldPoolControl's pool.
 */
using UnityEngine;

public class GoldAnim : MonoBehaviour {

	Rigidbody2D Goldrig;
	public float timer;
	public float DelayTime;
	public bool IsGet;
	public Transform TargetPos;
	private float Ro;

	void Awake()
	{
		Goldrig = this.GetComponent<Rigidbody2D> ();
		TargetPos = GameObject.Find ("GoldTargetPos").transform;
		DelayTime = 1.2f;
	}

	void Start () {
	
	}

	void Update () {

		// Ro is lowered twice per call, so the Z angle trails the Y angle by one more step and the
		// coin spins about both axes.
		this.transform.rotation = Quaternion.Euler (0, Ro -= 300 * Time.deltaTime, Ro -= 300 * Time.deltaTime);
		if(this.transform.position.y < -3.5f)
		{
			Goldrig.Sleep ();
			Goldrig.isKinematic = true;
		}
		if(IsGet == false)
		{
			timer += Time.deltaTime;
			if(timer >= DelayTime)
			{
				timer = 0;
				IsGet = true;
			}
		}
		else if(IsGet == true)
		{
			// Each frame covers 20% of the remaining gap, so a gap of 10 shrinks to 8, then 6.4.
			// The speed therefore depends on the frame rate.
			this.transform.position = Vector3.Lerp (transform.position, TargetPos.position, 0.2f);
			if(this.transform.position.y > 4f)
			{
				this.gameObject.SetActive (false);
			}
		}
	}

	public void AddGold()
	{
		this.enabled = true;
		this.gameObject.SetActive (true);
		Goldrig.Sleep ();
		// A coin that came to rest below -3.5 was frozen there; it moves under physics again.
		Goldrig.isKinematic = false;
		IsGet = false;
		timer = 0;
		// With int arguments Random.Range excludes the upper bound, so the push is −100..99
		// sideways and 300..499 upward.
		float xforce = Random.Range (-100, 100);
		float yforce = Random.Range (300, 500);
		Goldrig.AddForce (new Vector2 (xforce, yforce));
	}
}
