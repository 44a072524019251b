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
	
	public void  PlayAudio(int Vulae)
	{
		// The index must be inside AudioGroup; sound effects overlap on one source.
		AudioS.PlayOneShot(AudioGroup[Vulae]);
	}
	public void  PlayAudio(int Vulae,float _vulae)
	{
		AudioS.PlayOneShot(AudioGroup[Vulae],_vulae);
	}
	
	public void BGMAudio(int Vulae)
	{
		// Music shares the same clip list as sound effects but plays on its own source.
		BGM_Source.clip = AudioGroup[Vulae];
		BGM_Source.Play();
	}
}
