/*
 * Plays a character's particle effects together with its sounds. Both CharEffectPlay overloads
 * first pass the name to the inherited CharAudioPlay, then, for "die", "land", "atk" and
 * "Invalid", move the matching ParticleSystem and play it. One overload places the effect at a
 * given point, the other at the character's own position. A null effect field, or any other name
 * such as "hurt", leaves only the sound call.
 */
using UnityEngine;

public class CharEffect :	CharAudio
{
	public ParticleSystem		DieEffect;
	public ParticleSystem		AtkEffect;
	public ParticleSystem 		LandEffect;
	public ParticleSystem 		UpEffect ;
	public ParticleSystem 		SkillEffect ;
	public ParticleSystem		ReviveEffect;
	public ParticleSystem		InvalidEffect;
	
	
	void Awake()
	{
	}
	public void CharEffectPlay(string EffectName,Vector2 Pos)
	{
		CharAudioPlay( EffectName);
		switch(EffectName)
		{
			case "die":
				if (DieEffect !=null)
				{
				// Assigning the Vector2 sets z to 0, so the effect lands on the z = 0 plane
				// whatever depth the character has.
				DieEffect.transform.position = Pos;
				
				DieEffect.Play();
				}
			break;
			
			case "hurt":
			{}
			break;
			
			case "land":
			
				if (LandEffect !=null)
				{
				LandEffect.transform.position = Pos;
				
				LandEffect.Play();
				}
				
			break;
			
			case "atk":
			
				if (AtkEffect !=null)
				{
				AtkEffect.transform.position = Pos;
			
				AtkEffect.Play();
				}
				
				break;
				
				case "Invalid":
				if (InvalidEffect !=null)
				{
				InvalidEffect.transform.position = Pos;
			
				InvalidEffect.Play();
				}
				
				
				break;
			
		}
	}
	
	public void CharEffectPlay( string EffectName)
	{
		CharAudioPlay( EffectName);
		switch(EffectName)
		{
			case "die":
				if (DieEffect !=null)
				{
				DieEffect.transform.position = transform.position;
				
				DieEffect.Play();
				}
			break;
			
			case "hurt":
			{}
			break;
			
			case "land":
			
				if (LandEffect !=null)
				{
				LandEffect.transform.position = transform.position;
				
				LandEffect.Play();
				}
				
			break;
			
			case "atk":
			
				if (AtkEffect !=null)
				{
				AtkEffect.Play();//don't need play by pos
				}
				break;
				
			case "Invalid":
				if (InvalidEffect !=null)
				{
				InvalidEffect.transform.position = transform.position;
				
				InvalidEffect.Play();
				}
				
				
					break;
			
	
		}
		
	}
	
}
