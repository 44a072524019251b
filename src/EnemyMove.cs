/*
 * Moves an enemy along x for Enemy_AI_Control, with one mode per Update. Mode 0 stops, 1 patrols
 * between -7.5 and 7.5, 2 walks to a random point, and 3 follows the player. Every mode disables
 * the component once it stops. Modes 0 and 3 set IsNear, which the controller needs before a melee
 * attack.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour {
	public Enemy_AI_Control EnemyControl;
	public int Move_Mode;
	public Transform target;
	public Vector2 MoveRange;
	public float targetPos;
	
	public int Direction;
	public float speed;
	
	
	void Update()
	{
		switch(Move_Mode)
		{
			case 0:
			
				enabled = false;
				EnemyControl.IsNear = true;
		
				break;
			
			case 1:
			
			// 0.1 is the arrival tolerance; each step moves a whole speed amount and can pass over
			// the exact point.
			if(Mathf.Abs(targetPos - transform.position.x)<0.1f)
			{
				setMoveMode(new Vector2(-7.5f,7.5f));
				enabled = false;
																}else
			{
				Move(targetPos);
			}
				break;
			
			case 2:
			if(Mathf.Abs(targetPos - transform.position.x)<0.1f)
			{
				targetPos = Random.Range(-7.5f,7.5f);
				enabled = false;
				
			}else
			{
				Move(targetPos);
			}break;
			
			case 3:
				
				targetPos =EnemyControl.Player.transform.position.x;
	
			if(Mathf.Abs (targetPos - transform.position.x)< EnemyControl.NearDistance)
			{
		
				enabled = false;
				EnemyControl.IsNear = true;
				
			}else
			{
				Move(targetPos);
			}
				
				break;
				
			default:
			enabled = false;
			
				break;
			
			
			
			
		}
		
    }
    
	
	public void Move(float pos)
	{
		if(EnemyControl.CharBehavior.CharacterAnim.AnimationName!="Walk")
		{
			EnemyControl.CharBehavior.setAnim("Walk",true);
		}
		
		
		speed = EnemyControl.CharBehavior.Speed.y;
		// Copying CurrentMove_Mode here is how a mode set by the controller, such as 3 for
		// tracking, reaches this component.
		Move_Mode =EnemyControl.CurrentMove_Mode;
		
		if(pos-transform.position.x<0)
		{
			Direction = -1;
		}
		else if (pos-transform.position.x >0)
		{
			Direction = 1;
		}
		
		if (Time.timeScale >0)
		{transform.localScale =new Vector3(Mathf.Abs(transform.localScale.x)*-Direction,transform.localScale.y,transform.localScale.z);
		transform.position =new Vector3(transform.position.x+speed*Direction,transform.position.y,transform.position.z);
		}
	}

	public void setMoveMode(Vector2 _MoveRange)
	{
		MoveRange = _MoveRange;
		
		// From 7.5 the target flips to -7.5, and from -7.5 it flips to 7.5. Any other value, such
		// as a random or player position, becomes 7.5.
		if(targetPos == MoveRange.x)
		{
			targetPos = MoveRange.y;
		}else if (targetPos == MoveRange.y)
		{
			targetPos = MoveRange.x;
		}
		else 
		{
			targetPos = MoveRange.y;
		}
	}
	
}
