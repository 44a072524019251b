/*
 * Animates the single weapon drop the same way GoldAnim animates a coin. It is thrown up, frozen
 * below y −3.5, glides to "GoldTargetPos" after 1.2 s and deactivates above y 4. It spins about Z
 * only, at 600 degrees per second.
 */
using UnityEngine;

public class WeaponAnim : MonoBehaviour {

	Rigidbody2D WeapnRB;
	public float timer;
	public float DelayTime;
	public bool IsGet;
	public Transform TargetPos;
	float Ro;

	void Awake()
	{
		WeapnRB = this.GetComponent<Rigidbody2D> ();
		TargetPos = GameObject.Find ("GoldTargetPos").transform;
		DelayTime = 1.2f;
	}

	void Start () {
		
	}

	void Update () {
		
		// Ro is lowered once per frame and drives only the Z angle, which gives a flat spin.
		this.transform.rotation = Quaternion.Euler (0, 0, Ro -= 600 * Time.deltaTime);
		if(this.transform.position.y < -3.5f)
		{
			WeapnRB.Sleep ();
			WeapnRB.isKinematic = true;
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
			// Each frame moves 20% of the remaining distance, as the coin does.
			this.transform.position = Vector3.Lerp (transform.position, TargetPos.position, 0.2f);
			if(this.transform.position.y > 4f)
			{
				this.gameObject.SetActive (false);
			}
		}
	}
	
	public void AddWeapon()
	{
		this.enabled = true;
		this.gameObject.SetActive (true);
		WeapnRB.Sleep ();
		WeapnRB.isKinematic = false;
		IsGet = false;
		timer = 0;
		// The sideways push of −50..149 leans to the right, while the upward push of 300..499
		// matches the coins.
		float xforce = Random.Range (-50, 150);
		float yforce = Random.Range (300, 500);
		WeapnRB.AddForce (new Vector2 (xforce, yforce));
	}
}
