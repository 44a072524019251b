/*
 * Runs a ranged attack. setReomte plays the named animation. After Atk_Mode y seconds, the current
 * RemoteLibrary object is activated with the enemy's ATK.y as damage. After z more seconds,
 * IsAtking is cleared and the enemy returns to Idle.
 */
using System.Collections;
using UnityEngine;

public class EnemyRemote : MonoBehaviour {
	public Enemy_AI_Control EnemyControl;
	public Transform TargetPos;
	void Start () {
		
	}
	void Update () {

	}

	public void setReomte(string AnimName)
	{
		enabled = true ;
		
		EnemyControl.CharColor.AttackColor();
		
		EnemyControl.CharBehavior.setAnim(AnimName,false);
		
		
		StartCoroutine(StartAnim(EnemyControl.Atk_Mode[EnemyControl.Atk_Mode_Index].y));

	}

	IEnumerator StartAnim(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

			
			// This overwrites the DamageValue copied from Damage_Obj in Awake, so ATK.y is the
			// value in force when the object is activated.
			EnemyControl.RemoteLibrary[EnemyControl.Remote_Mode_Index].GetComponent<RemoteModeControl>().DamageValue = EnemyControl.CharBehavior.ATK.y;
			EnemyControl.RemoteLibrary[EnemyControl.Remote_Mode_Index].SetActive(true);
			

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
