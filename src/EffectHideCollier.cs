using UnityEngine;

public class EffectHideCollier : MonoBehaviour {
ParticleSystem MyEffect;
Collider2D MyCollider;
public bool IsTime;
	// Use this for initialization
	float timer = 0;
	void Awake() 
	{
		MyEffect = GetComponent<ParticleSystem>();
		
		MyCollider = GetComponent<Collider2D>();
		
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(IsTime)
		timer+=Time.deltaTime;
		
		// The collider turns off once the particles stop, or after 0.5 s when IsTime is set, so
		// the hit lasts only a moment.
		if(!MyEffect.isPlaying || timer > 0.5f)
		{
		MyCollider.enabled = false;
		// Resetting here means the 0.5 s limit counts again from zero.
		timer=0;
		}
	}
}
