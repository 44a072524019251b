/*
 * Controls a timed damage hitbox and its explosion effect. With IsPlay set, Start opens the
 * collider after StartTime seconds and closes it EndTime seconds later, and a BulletClass on a
 * parent supplies DamageValue. When the object is destroyed, a particle effect is spawned at its
 * position and played.
 */
using UnityEngine;
using System.Collections;

public class DamageObject : MonoBehaviour {

	public  bool    IsPlay;
	         bool    playing;
	public  int     DamageValue;
	public  float   StartTime;
	public  float   EndTime;
	public  GameObject ExplodePrefab;
	public  Collider2D MyCollider;
	public  ParticleSystem Explode;
	private GameObject ExplodeObj; 
	
	// Use this for initialization
	void Awake () {
		MyCollider = GetComponent<Collider2D>();
		playing = false;	
	}
	public void Start()
	{
		if (IsPlay) {
            PlayDamageCollier();
			// The coroutine has already stopped at its wait here, so the collider stays off until
			// StartTime passes.
			MyCollider.enabled = false;
		}
		if (GetComponentInParent<BulletClass> () != null) {
			DamageValue = (int)GetComponentInParent<BulletClass> ().DamageValue;
				}
	}

	// Update is called once per frame
	public void Update () {
	
	}
	public void setDamage(int Value)
	{
		DamageValue = Value;
	}
	public void setDamageTime(float _StartTime,float _EndTime)
	{
		StartTime = _StartTime;
		EndTime = _EndTime;
	}
	  public  void PlayDamageCollier()
	{
		StartCoroutine (showDamageCollier (StartTime));
	}
	public IEnumerator showDamageCollier(float waitTime)
    {
		yield return new WaitForSeconds (waitTime);
		MyCollider.enabled = true;
		// EndTime counts from the opening, so StartTime 0.2 and EndTime 0.3 keep the collider on
		// from 0.2 s to 0.5 s.
		StartCoroutine (hideDamageCollier (EndTime));
	}
	public IEnumerator hideDamageCollier(float waitTime)
    {
		yield return new WaitForSeconds (waitTime);
		MyCollider.enabled = false;
		playing = false;
	}
	public void addExplode()
	{
		if(ExplodePrefab != null)
		{
			ExplodeObj = Instantiate(ExplodePrefab,transform.position,Quaternion.identity) as GameObject;
            Explode = ExplodeObj.GetComponent<ParticleSystem>();
		}
		if(Explode)
        {
			gameObject.SetActive(false);
			Explode.gameObject.transform.position = transform.position;
			Explode.Play();
			// Clearing the prefab stops a later call from instantiating another copy.
			ExplodePrefab = null;
		}
	}
    public void deleteExplode()
    {
        Destroy(ExplodeObj);
        print("刪除爆炸特效");
    }
	public void OnDestroy()
    {
		addExplode();		
	}
}
