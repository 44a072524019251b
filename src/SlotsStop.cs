/*
 * Brings the three reels from GameManager to rest one after another. s1 slides down at 20 units
 * per second right away, s2 after 0.5 s and s3 after 1 s, and each is snapped to −0.1 once it
 * reaches 0. At 1.5 s ResetBetBtn restores the betting state and disables this component.
 * SlotsBonus enables it to start the sequence.
 */
using UnityEngine;

public class SlotsStop : MonoBehaviour {

	private GameManager GM;
	private SlotsUI SUI;
	private Transform s1;
	private Transform s2;
	private Transform s3;
	/// <summary>
	/// The timer only advances while enabled. It is zeroed at 1.5 s just before the component
	/// disables itself, so each run starts at 0.
	/// </summary>
	private float timer;
	private float setSlots2time = 0.5f;
	private float setSlots3time = 1f;
	private float resetTime = 1.5f;

	void Start ()
	{
		GM = GameObject.Find ("Main Camera").GetComponent<GameManager> ();
		SUI = GameObject.Find ("Main Camera").GetComponent<SlotsUI> ();
		s1 = GM.sl1.gameObject.GetComponent<Transform> ();
		s2 = GM.sl2.gameObject.GetComponent<Transform> ();
		s3 = GM.sl3.gameObject.GetComponent<Transform> ();
	}

	void Update () 
	{
		// A reel at y 7 reaches 0 after about 0.35 s and is then pinned at −0.1.
		if(s1.position.y > 0)
		{
			s1.position = new Vector3(s1.position.x, s1.position.y - (20) * Time.deltaTime, s1.position.z);
		}
		else if(s1.position.y <= 0)
		{
			s1.position = new Vector3(s1.position.x, -0.1f, s1.position.z);
		}
		timer += Time.deltaTime;
		if(timer >= setSlots2time)
		{
			setSlots2();
		}
		if(timer >= setSlots3time)
		{
			setSlots3();
		}
		if(timer >= resetTime)
		{
			ResetBetBtn();
			timer = 0;
		}
	}

	void setSlots2()
	{
		if(s2.position.y > 0)
		{
			s2.position = new Vector3(s2.position.x, s2.position.y - (20) * Time.deltaTime, s2.position.z);
		}
		else if(s2.position.y <= 0)
		{
			s2.position = new Vector3(s2.position.x, -0.1f, s2.position.z);
		}
	}

	void setSlots3()
	{
		if(s3.position.y > 0)
		{
			s3.position = new Vector3(s3.position.x, s3.position.y - (20) * Time.deltaTime, s3.position.z);
		}
		else if(s3.position.y <= 0)
		{
			s3.position = new Vector3(s3.position.x, -0.1f, s3.position.z);
		}
	}

	void ResetBetBtn()
	{
		// Keeps the first flag that is set, checking BetBool1, then BetBool2, then BetBool3, and
		// clears the other two. If none is set, all three stay false.
		if(GM.BetBool1)
		{
			GM.BetBool1 = true;
			GM.BetBool2 = false;
			GM.BetBool3 = false;
		}
		else if(GM.BetBool2)
		{
			GM.BetBool2 = true;
			GM.BetBool1 = false;
			GM.BetBool3 = false;
		}
		else if(GM.BetBool3)
		{
			GM.BetBool3 = true;
			GM.BetBool2 = false;
			GM.BetBool1 = false;
		}
		else if(GM.coin < GM.Bet3 && GM.BetBool3)
		{
			GM.BetBool3 = false;
		}
		else if(GM.coin < GM.Bet2 && GM.BetBool2)
		{
			GM.BetBool2 = false;
		}
		else
		{
			GM.BetBool1 = false;
		}
		// These re-enable the same SlotsUI buttons that GoPlaySlots locked in Awake.
		SUI.Btn [0].interactable = true;
		SUI.Btn [1].interactable = true;
		SUI.Btn [2].interactable = true;
		SUI.Btn [3].interactable = true;
		GM.StartGame = false;
		// The animator's "Start" bool follows GM.StartGame, which is false here.
		GM.HandleAnim.SetBool ("Start", GM.StartGame);
		closeSlotsStop();
	}

	void closeSlotsStop()
	{
		this.enabled = false;
	}
}
