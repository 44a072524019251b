/*
 * Makes sure one object named AudioSource exists on wake, instantiating AudioMessageObj at the
 * origin if none is found.
 */
using UnityEngine;

public class AudioCreate : MonoBehaviour 
{
	public GameObject AudioMessageObj;

	void Awake () 
	{
		  if(GameObject.Find("AudioSource")==null){
			 GameObject AudioMessage;
			 AudioMessage = Instantiate(AudioMessageObj,Vector3.zero,Quaternion.identity) as GameObject;
			 // The name lookup in Awake relies on this exact name.
			 AudioMessage.name="AudioSource";
			 print("場上無音效管理者，所以產生一個");
			 
		  }
		  else{
			 print("場上有音效管理者，所以不做事情");
		  }
	}
	void Update () 
	{
	
	}
}
