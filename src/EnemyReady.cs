/*
 * Holds an enemy in its ready pose for ReadyTime seconds, facing the player once unless it is a
 * boss. It then disables itself and calls the controller's Attack.
 */
using UnityEngine;

public class EnemyReady : MonoBehaviour {
	public Enemy_AI_Control EnemyControl;
	
	float timer =0f;
	public float ReadyTime =1.5f;
	bool IsLook;
	void Awake()
	{
		
	}
	void Start()
	{ 
		

		
	}

	void Update()
	{
		if(!IsLook && !EnemyControl.CharBehavior.IsBoss)
		{
			IsLook =true;
			EnemyControl.CharBehavior.LookPos(EnemyControl.Player.transform.position);
		}
		timer+=Time.deltaTime;
		
		if (timer>= ReadyTime)
		{
			timer = 0;
			IsLook =false;
			enabled=false;
			
			EnemyControl.Attack();
			
			
		}


	}
	
	public void setReady()
	{
		enabled = true;
		
	}
	
}
