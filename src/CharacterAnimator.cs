using UnityEngine;
public abstract class CharacterAnimator : MonoBehaviour {
	 public	SkeletonAnimation CharacterAnim;
	[HideInInspector]
	public bool IsDelay;//for Track Counts,avoid the track is exceed from small indices .
	float DelayTime ;
	float DelayTimer = 0;
	
	void Awake()
	{
		
	}
	void Update()
	{
	}
	public void setAnim(string AnimName,bool Loop)
	{
		// Track 0 replaces the current animation at once.
		CharacterAnim.state.SetAnimation(0,AnimName,Loop);
		
	}
	
		public void addAnim(string AnimName,bool Loop,float Delay)
	{
		
		CharacterAnim.state.AddAnimation(0,AnimName,Loop,Delay);
			
	}
	
	
	
	public void Anim_Initialize()
	{
		
	 // Must be called before setAnim or addAnim, or CharacterAnim is null.
	 CharacterAnim = gameObject.GetComponentInChildren<SkeletonAnimation>();
	}
	
	public void Delay()
	{
		if(IsDelay)
		{
			DelayTimer+=Time.deltaTime;
			// DelayTimer starts again at 0 for the next delay.
			if (DelayTimer >=DelayTime)
			{
				IsDelay =false;
				DelayTimer = 0;
			}
		}
	}
}
