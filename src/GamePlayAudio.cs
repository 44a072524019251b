/*
 * Plays sounds from one shared clip list. PlayAudio overlays a one-shot on AudioS, optionally with
 * a volume scale, while BGMAudio swaps the background clip and restarts it. Every index must lie
 * within AudioGroup.
 */
using UnityEngine;

public class GamePlayAudio : MonoBehaviour {
	
	public	AudioClip[] AudioGroup ;
	public 	AudioSource 		AudioS ;
	public 	AudioSource 		BGM_Source;
	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void  PlayAudio(int index)
	{
		AudioS.PlayOneShot(AudioGroup[index]);
	}
	public void  PlayAudio(int index,float volume)
	{
		AudioS.PlayOneShot(AudioGroup[index],volume);
	}
	
	public void BGMAudio(int index)
	{
		BGM_Source.clip = AudioGroup[index];
		BGM_Source.Play();
	}
}
