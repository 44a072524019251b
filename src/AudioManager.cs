/*
 * Loads every clip under Resources/Audio and plays them by index: effects on the assigned SE
 * source, background music on this object's own AudioSource.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

public AudioClip[] AllClip;
public GameObject SeObject;
public AudioSource SE;
private AudioSource BGM;
// Use this for initialization
void Awake () 
{
	AllClip = Resources.LoadAll<AudioClip>("Audio");
	BGM = GetComponent<AudioSource>();
}
void Start () 
{
		
}

// Update is called once per frame
void Update () {
}

public void SEPlay(int index,bool isLooping)
{
	SE.clip = AllClip[index];
	SE.loop = isLooping;	
	SE.Play();
}

public void SEPlayOneShot(int index)
{
	SE.PlayOneShot(AllClip[index]);
}

public void BGMPlay(int index,bool isLooping)
{
	// Requesting the clip that is already set does nothing, so the music is not restarted.
	if(BGM.clip != AllClip[index]){
		BGM.clip = AllClip[index];
		BGM.loop = isLooping;
		BGM.Play();
	}
}

}
