/*
 * Drives a dropped pickup. DropItem reactivates it and launches it with a random push. LockBorder
 * keeps it inside the play area and damps its bounces on the floor until collection starts. Once
 * collected, it is lerped toward the middle of the player, where its Type decides the reward
 * before it deactivates itself. Items without gravity are collected after TargetTime seconds.
 */
using UnityEngine;

public class Item : MonoBehaviour {

	public bool IsGravity;
	public int Type;
	private Transform Player;
	private float Height;

	public Rigidbody2D itemRig;
	public float ForceUP;
	private Vector2 OriginalPos;

	public bool IsGet;
	private float Speed;

	private float TargetTime=0.75f;

	private float Timer;
	private CoinDisplay Coin_Display;
	void Awake () 
	{
		Player=GameObject.Find("View/Player").transform;
		Height=Player.gameObject.GetComponent<CharacterBehavior>().Height.y;
		itemRig=GetComponent<Rigidbody2D>();
		Coin_Display=GameObject.Find("UI/Money_Text").GetComponent<CoinDisplay>();
	}

	void Start () 
	{
	}

	void Update () 
	{
		if(IsGet)
			ItemMove(Player);
		else
			LockBorder();
	}

	public void ItemMove(Transform Target)
	{
		// Speed is both the lerp factor and its growth: starting at 0.1 and growing 5% per frame,
		// it reaches 1 after about 48 frames.
		if(Speed<1)
			Speed*=1.05f;
		else
		{
			Speed=1;
			switch(Type)
			{
			case 0:
				Target.gameObject.GetComponent<CharacterBehavior>().AddEnergy();
				break;
			case 1:
				Coin_Display.enabled=true;
				break;
			case 2:
				break;

			case 3:
				Base64.saveScroll(1);
				break;
			}
			// Disabling the item stops Update, so the reward is applied only once per drop.
			enabled=false;
			gameObject.SetActive(false);

		}
		
		// The item heads for a point half the player's height above the player's position.
		Vector2 TempPos=new Vector2(Target.position.x,Target.position.y+Height/2);
		transform.position=Vector2.Lerp(OriginalPos,TempPos,Speed);
	}

	public void Item_AddForce()
	{
		
		// The int overload is used here, giving x from -100 to 99 and y from 200 to 499.
		float tempRandom_X=Random.Range(-100,100);
		float tempRandom_Y=Random.Range(200,500);

		itemRig.isKinematic=false;

		if(IsGravity)
			itemRig.gravityScale=2.5f;
		else
			itemRig.gravityScale=0;

		ForceUP=480;

		itemRig.Sleep();
		itemRig.AddForce(new Vector2(tempRandom_X,tempRandom_Y));
		itemRig.AddTorque(1000);
	}

	public void DropItem(int _Type)
	{
		enabled=true;
		gameObject.SetActive(true);
		Type=_Type;
		Item_AddForce();
		Timer=0;
		IsGet=false;
		Speed=0;
	}

	void LockBorder()
	{
		if(transform.position.x>7.4f||transform.position.x<-7.4f)
		{
			itemRig.Sleep();
			if(transform.position.x>0)
				itemRig.AddForce(new Vector2(-300,150));
			else
				itemRig.AddForce(new Vector2(300,150));
		}

		// Each floor contact pushes the item up with ForceUP and then shrinks it by 0.65, going
		// 480, 312, 202.8 and then 131.8. On the third contact it falls below 155, and the item
		// becomes kinematic and starts moving to the player.
		if(transform.position.y<-3.05f)
		{	
			transform.position=new Vector3(transform.position.x,-3f,transform.position.z);
			itemRig.Sleep();
			float tempRandom_X=Random.Range(-100,100);
			itemRig.AddForce(new Vector2(tempRandom_X,ForceUP));
			ForceUP*=0.65f;
			
			if(ForceUP<155)
			{
				GetComponent<Rigidbody2D>().isKinematic=true;
				OriginalPos=transform.position;
				Speed=0.1f;
				IsGet=true;
			}
		}

		if(transform.position.y>4.6f)
		{
			itemRig.Sleep();
			itemRig.AddForce(new Vector2(0,-100));
		}
		
		// Items without gravity do not wait for bounces and start moving to the player 0.75
		// seconds after the drop.
		if(!IsGravity)
		{
			Timer+=Time.deltaTime;
			if(Timer>=TargetTime)
			{
				OriginalPos=transform.position;
				Speed=0.1f;
				IsGet=true;
			}
		}
	}
}
