/*
 * Runs one melee attack for Enemy_AI_Control. setAttack starts the Atk animation and arms the
 * damage collider. Two chained coroutines then play the attack effect after Atk_Mode y seconds
 * and, z seconds after that, hand control back through Idle.
 */
using System.Collections;
using UnityEngine;

public class EnemyAttack : MonoBehaviour {
	public Enemy_AI_Control EnemyControl;
	public Transform target;
	
	public void setAttack()
	{
		enabled = true ;
		EnemyControl.CharBehavior.setAnim("Atk",false);
		
		EnemyControl.Damage_Obj.setDamage((int)EnemyControl.CharBehavior.ATK.y);
		EnemyControl.Damage_Obj.StartTime=EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].y;
		
		EnemyControl.Damage_Obj.EndTime=EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].z;
		EnemyControl.Damage_Obj.PlayDamageCollier();
		
		// Example: the Atk_Mode entry (0, 0.3, 0.5, 2) plays the effect at 0.3 s and ends the
		// attack at 0.8 s.
		StartCoroutine(StartAnim(EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].y));

	}

	IEnumerator StartAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		EnemyControl.CharBehavior.Char_SightAndSound.CharEffectPlay("atk");

		StartCoroutine(DelayResetAnim(EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].z));
	}
	IEnumerator DelayResetAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
	 	
		EnemyControl.IsAtking=false;
		EnemyControl.Idle();
	
		enabled = false;
	}
	
	
}
