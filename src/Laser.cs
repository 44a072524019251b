/*
 * Shows a laser object and hides it again three seconds later. ShowLaser activates it and orients
 * the effect by the sign of obj's x scale. Calls made while it is already shooting are ignored, so
 * the timer does not restart. Hiding deactivates the object, which also stops Update.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

	public Transform obj;
	public GameObject PlayerObj;
	public GameObject effect;
	private float shootTimer;
	public bool IsShoot;
	void Start () 
	{
		PlayerObj=GameObject.Find("Player");
	}
	
	void Update () 
	{
		if(IsShoot)
		{
			shootTimer+=Time.deltaTime;
			if(shootTimer>=3)
			{
				shootTimer=0;
				HideLaser();
			}
		}
	}
	
	public void ShowLaser()
	{
		if(!IsShoot)
		{
			gameObject.SetActive(true);
			IsShoot=true;
			shootTimer=0;
			print(obj.localScale.x);
	
			// A positive x scale on obj selects the first orientation and resets the effect's
			// scale to 1.
			if(obj.transform.localScale.x>0)
			{
				effect.transform.rotation=Quaternion.Euler(0,0,-60);
				effect.transform.localScale=new Vector3(1,1,1);
				print("1");
			}
			else
			{
				effect.transform.rotation=Quaternion.Euler(0,360,-60);
				print("-1");
			}
		}
	}
	
	public void HideLaser()
	{
		gameObject.SetActive(false);
		IsShoot=false;
	}
	
}
