/*
 * Runs a rush attack. After Atk_Mode y seconds, it raises Atk_Authority to 2 and sprints the enemy
 * to LastTargetPos, the point recorded in Ready, so the rush aims where the player stood when
 * readiness began. z seconds later it restores authority 0 and returns to Idle.
 */
using System.Collections;
using UnityEngine;

public class EnemyRush : MonoBehaviour {
	public Enemy_AI_Control EnemyControl;
	
	void Start()
	{
		
		
		
	}

	void Update()
	{}

	
	public void setRush()
	{
		
	    StartCoroutine(StartAnim(EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].y));
	}
	
	
	

	IEnumerator StartAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	

	   EnemyControl.CharBehavior.Atk_Authority = 2;
	   EnemyControl.CharColor.AttackColor();
	   
		EnemyControl.CharBehavior.Sprint(EnemyControl.LastTargetPos,"Rush","Enemy");

		StartCoroutine(DelayResetAnim(EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].z));
	}

	IEnumerator DelayResetAnim(float waitTime)
	{
		

		yield return new WaitForSeconds(waitTime);
	 
	    EnemyControl.CharBehavior.Atk_Authority = 0;
		EnemyControl.IsAtking=false;
		 
		EnemyControl.Idle();
		enabled = false;
	}
	
	
}
