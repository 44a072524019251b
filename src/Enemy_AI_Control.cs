/*
 * Drives one enemy through a repeating cycle of move, ready, attack and idle. Awake adds the five
 * behaviour components disabled and points each back here. Update fills AttackTimer while the
 * enemy is free; once the timer reaches the step's interval, it calls Ready. EnemyReady later
 * calls Attack, and the chosen attack component ends in Idle, whose IdleOver loads the next
 * Atk_Mode step through setMode. The flags IsIdle, IsAtking and NeedIdle gate each stage of this
 * cycle.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Enemy_AI_Control : MonoBehaviour {
	private shake CameraShake ;
	[HideInInspector]
	public CharacterChangeColor CharColor;
	[HideInInspector]
	public CharacterBehavior CharBehavior;
	[HideInInspector]
	public GameObject Player;
     public int Stamina;
     public int MaxStamina;
     bool CanBreak;
	public 	Collider2D 	BodyCollision;
	[HideInInspector]
	public EnemyMove Enemy_Move;
	[HideInInspector]
	public EnemyAttack Enemy_Attack;
	[HideInInspector]
	public EnemyReady Enemy_Ready;
	[HideInInspector]
	public EnemyRemote Enemy_Remote;
	[HideInInspector]
	public EnemyRush Enemy_Rush;
	
	[HideInInspector]
	public int Atk_Mode_Index;
	[HideInInspector]
	public int Move_Mode_Index;
	[HideInInspector]
	public int Remote_Mode_Index;
	
	
	[HideInInspector]
	public int CurrentAtk_Mode;
	[HideInInspector]
	public int CurrentMove_Mode;
	[HideInInspector]
	public int CurrentAtk_Shake_Index;

	
	//每個代表近戰或遠程攻擊的狀態，使用這個陣列實現不斷轉換的攻擊狀態。
	public int[] Remote_Mode;
	

	public GameObject[] RemoteLibrary;
	
	public float NearDistance;
	
	public bool IsIdle;
	
	
	public bool IsNear;
	
	public bool IsAtking;
	
	[HideInInspector]
	public bool NeedIdle;
	[HideInInspector]
	public float IdleTimer;
	
	public float AttackTimer;
	
	public float AttackTimeIntervals;
	[HideInInspector]
	public Vector3 LastTargetPos;	

	public DamageObject Damage_Obj;

	/// <summary>
	/// setMode casts x to int to pick the attack (0 melee, 1 ranged, 2 rush) and copies w into
	/// AttackTimeIntervals, the free time needed before this step's attack; y and z are the waits
	/// before and after the hit. Example: (2, 0.5, 1, 3) readies after 3 s, rushes 0.5 s after
	/// Attack and stops 1 s later.
	/// </summary>
	public Vector4[] Atk_Mode = new Vector4[1];
	//Whether to open the camera shake, shake type, shake intensity, shake duration 
	
	public Vector4[] Atk_Shake =new Vector4[1];
//x = the mode of attack  (0,1.2) y =start time , z = end time , w = interval time
	
	public int[] Move_Mode = new int[1];
	//0 = stop 1 = forward 2 = backforward 3 = tracking
	
	private void Awake()
	{
       BodyCollision = getChildGameObject(gameObject,"BodyCollision").GetComponent<Collider2D>();
       Damage_Obj = getChildGameObject(gameObject,"DamageRange").GetComponent<DamageObject>();
       // A shake array whose length differs from Atk_Mode is replaced by a zero-filled one of
       // Atk_Mode's length. Every x is then 0, so no attack shakes the camera.
       if (Atk_Shake.Length !=Atk_Mode.Length)
       {
       	Atk_Shake =new Vector4[Atk_Mode.Length];
       }
	     CameraShake = GameObject.Find("Main Camera").GetComponent<shake>();

		
        CharBehavior = GetComponentInChildren<CharacterBehavior>();
		CharColor = GetComponent<CharacterChangeColor>();
		Player=GameObject.Find("View/Player");

		
		Enemy_Move = gameObject.AddComponent<EnemyMove>();
		Enemy_Move.enabled=false;
Enemy_Move.EnemyControl = this;
		Enemy_Move.Move_Mode = Move_Mode[0];
		
		Enemy_Attack = gameObject.AddComponent<EnemyAttack>();
		Enemy_Attack.enabled=false;
Enemy_Attack.EnemyControl = this;

		Enemy_Rush = gameObject.AddComponent<EnemyRush>();
		Enemy_Rush.enabled=false;
		Enemy_Rush.EnemyControl = this;

		Enemy_Ready = gameObject.AddComponent<EnemyReady>();
		Enemy_Ready.enabled=false;
Enemy_Ready.EnemyControl = this;

		
		Enemy_Remote = gameObject.AddComponent<EnemyRemote>();
		Enemy_Remote.enabled=false;
		Enemy_Remote.EnemyControl = this;
		
		if (Damage_Obj != null)Damage_Obj.gameObject.GetComponent<Collider2D>().enabled=false;
	
		Atk_Mode_Index=0;
		
		Move_Mode_Index= 0;
		
		setMode();
		
		// IsIdle stays true until StartIdleOver clears it one second after Start. Until then the
		// enemy neither moves nor counts toward its first attack.
		IsIdle=true;
		
		for (int i=0;i<RemoteLibrary.Length;i++)
		{
			// This is only a starting damage value; EnemyRemote replaces it with ATK.y each time
			// it fires.
			RemoteLibrary[i].GetComponent<RemoteModeControl>().DamageValue=Damage_Obj.DamageValue;
				
		}

		
	}

	// Use this for initialization
	void Start () {
		if (CharBehavior.IsBoss)
		{
			if(Player.transform.position.x>6)
			{
				//repulse  
				repel();
			}
			
		}

		StartCoroutine(StartIdleOver(1f));
		
	}
	
	void repel()
	{
		Player.GetComponent<CharacterBehavior>().DeductionHP(0);
	
		Player.GetComponent<Rigidbody2D>().isKinematic=false;
		// A boss pushes back a player standing past x = 6. The body is made non-kinematic first so
		// AddForce acts, and the force throws the player left and up.
		Player.GetComponent<Rigidbody2D>().AddForce(new Vector2(-1000,800));

	}
	
	IEnumerator StartIdleOver(float waitTimer)
	{
		yield return new WaitForSeconds(waitTimer);
		
		IsIdle = false ;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//This Test Type Used By Switch Target
		if(Input.GetMouseButtonDown(0))
		{
              // Pressing on this enemy's body marks it as the player's target. Player_Control
              // charges at it if the release also lands on it.
              if (BodyCollision.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition)))
              {
              	Player.GetComponent<Player_Control>().TargetEnemy = BodyCollision;
              }
		}
		
		
		// Mode 0 is melee and must close in before attacking; the other modes attack from any
		// distance. An attack forced by full stamina waits until the running attack and idle end.
		if(AttackTimer>=AttackTimeIntervals && !IsAtking && !NeedIdle)
		{
			
			if (CurrentAtk_Mode== 0)
			{
				
				if (IsNear)
				{
			    Enemy_Move.enabled= false;
				
						AttackTimer = 0;
						IsAtking=true;
						NeedIdle=true;
						Ready();
						
					
					
				}else
				{//enemy don't near
				   Enemy_Move.enabled= true;
				   // EnemyMove picks up mode 3 only when its Move copies CurrentMove_Mode, and
				   // then walks toward the player until IsNear is set.
				   CurrentMove_Mode = 3;
				}
				
			}else
			{
				
				Enemy_Move.enabled= false;
				
					AttackTimer = 0;
					IsAtking=true;
					NeedIdle=true;
					Ready();
					
				
			}
			
			
			
			
		}else
		{
			//performance attacktimer and movement
			if(!IsAtking && !NeedIdle && !IsIdle && CharBehavior.CurrentHP>0 && Player.GetComponent<CharacterBehavior>().CurrentHP>0)
			{
				// The timer runs only while the enemy is free, is past its opening idle, and both
				// it and the player are alive.
				Enemy_Move.enabled= true;
				AttackTimer+=Time.deltaTime;
			}
			
			
		}
		
		
	}
      
    /// <summary>
    /// Filling stamina forces the next attack by setting the timer to its limit; it starts as soon
    /// as no attack or idle is running.
    /// </summary>
    public void AddStamina()
    {
    	
  
    	Stamina++;

		// Example: with MaxStamina 3, the third call resets Stamina to 0 and sets AttackTimer to
		// the interval.
		if(Stamina >=MaxStamina)
		{
		Stamina = 0;	
		AttackTimer = AttackTimeIntervals;
		}
    }
	
	public void Ready()
	{
		
		CharBehavior.setAnim("Ready",false);
		
		CharColor.ReadyColor();
		
		float targetHeight = Player.gameObject.GetComponent<CharacterBehavior>().Height.y;
		
		// The target point is raised by half the player's height; EnemyRush later sprints to this
		// saved point.
		LastTargetPos = new Vector3(Player.transform.position.x ,Player.transform.position.y+ targetHeight/2 ,Player.transform.position.z );
		Enemy_Ready.setReady();
		
		
	}
	
	public void Attack()
	{
     if (Atk_Shake[CurrentAtk_Shake_Index].x == 1)
	CameraShake.ShakeIt(Atk_Shake[CurrentAtk_Shake_Index].y,Atk_Shake[CurrentAtk_Shake_Index].z,Atk_Shake[CurrentAtk_Shake_Index].w );

		switch (CurrentAtk_Mode)
		{

			case 0:

				Enemy_Attack.setAttack();
				
				break;
			
			case 1:
			
			// Remote_Mode values 0 and 1 choose the Shoot or Summon animation for the same remote
			// object slot.
			if (Remote_Mode[Remote_Mode_Index]==0)
			{Enemy_Remote.setReomte("Shoot");}//move remote
			else if(Remote_Mode[Remote_Mode_Index]==1)
			{Enemy_Remote.setReomte("Summon");}//summon 
			
		
				
				break;
				
			case 2:

			Enemy_Rush.setRush();

							
				break;


		}
	}
	
	
	
	public void stopAll()
	{
		AttackTimer=0;
		Enemy_Attack.enabled= false;
		
		Enemy_Move.enabled = false;
		
		Enemy_Ready.enabled=false;
		
		Enemy_Remote.enabled=false;
		
		Enemy_Rush.enabled=false;
		
		enabled=false;
		
		
		
		
	}
	
	public void setMode()
	{
		CurrentAtk_Mode=(int)Atk_Mode[Atk_Mode_Index].x;
		CurrentMove_Mode=Move_Mode[Move_Mode_Index];
		AttackTimeIntervals=Atk_Mode[Atk_Mode_Index].w;
		
		Enemy_Move.Move_Mode=CurrentMove_Mode;
	
		
		// Clearing IsNear makes a melee step approach the player again before it strikes.
		IsNear = false ;
	}
	
	public void Idle()
	{
		
		CharColor.ResetColor();
		
		CharBehavior.addAnim("Idle",true,0);
		// NeedIdle stays true until IdleOver runs, so Update starts no attack during this wait.
		StartCoroutine(IdleOver(IdleTimer));
		
	}
	
	IEnumerator IdleOver(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		
		NeedIdle = false;
		
		
		//Reset Remote_Mode
		if (CurrentAtk_Mode == 1)
		{Remote_Mode_Index++;
		
		if(Remote_Mode_Index >= Remote_Mode.Length)
		{Remote_Mode_Index = 0;}
		}
		
		CurrentAtk_Shake_Index++;
		Atk_Mode_Index++;
		
		// Both indices wrap together. Example: with three Atk_Mode entries, the steps run 0, 1, 2,
		// 0.
		if(Atk_Mode_Index >= Atk_Mode.Length)
		{
			Atk_Mode_Index = 0;
			CurrentAtk_Shake_Index = 0;
			
		}
		setMode();



	}
	
	public void deleteRemote()
	{
		
		for (int i=0;i<RemoteLibrary.Length;i++)
		{
			RemoteLibrary[i].GetComponent<RemoteModeControl>().DeleteSummon_Obj();
		}
		
	}
	public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
       // Searches this object and all its active descendants and returns the first name match, or
       // null. Awake calls GetComponent on the result, so both named children must exist.
       Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
       //Here is a function for finding a child gameobject and
       //returning GameObject format.
       foreach (Transform t in ts) if (t.gameObject.name == withName) return t.gameObject;
       return null;
    }
}
