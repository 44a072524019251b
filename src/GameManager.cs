/*
 * Runs a slot-machine scene. It sets bet tiers from the player's gold, takes the stake and spins.
 * It then rolls one number that decides between a gold win, a weapon prize and a miss, and pays
 * out, saves, reports and animates the result. A press goes through Bet, which picks one of three
 * bet flags, then StartPlaying, which deducts the stake and calls StartSlots, which starts the
 * RandomSprite coroutine; RandomSprite sets the reel sprites, credits coin through calcPayout and
 * schedules the delayed display coroutines and setBetMoney. coin, the BetBool flags, Bet1 to Bet3
 * and lastPayout are shared fields, and each delayed coroutine reads whatever they hold when its
 * wait ends.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The component needs an AudioSource on the same GameObject, and Unity adds one when the script is
/// attached.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class GameManager : MonoBehaviour {
	public LngControl Lng_Control;
	public AudioManager Audio_Manager;
	public Animator WinAnim;
	public GameObject sl1, sl2, sl3;
	public GameObject bounes1, bounes2, bounes3;
	public GameObject[] otherCube;
	public Sprite[] BounesImg;
	public Animator HandleAnim;
	public bool StartGame;
	/// <summary>
	/// Chance of each gold result, as a percent out of 100. Start multiplies each by 10 to get its
	/// width on a 0 to 999 roll. The order is coin, wood sword, iron sword, crystal sword, elder,
	/// boy, girl.
	/// </summary>
	private float[] opp = { 12.5f, 7.5f, 5f, 2.5f, 1f, 0.5f, 0.5f };
	/// <summary>
	/// Lower bounds of the win bands on a 0 to 999 roll, filled once in Start and counting down.
	/// With the opp values they are 875, 800, 750, 725, 715, 710 and 705, so any roll below 705 is
	/// a weapon prize or a miss.
	/// </summary>
	public int[] OppNum = new int[7];
	/// <summary>
	/// Payout multipliers. calcPayout reads values above 50 as percentages, so every value here
	/// is a whole multiple of the bet.
	/// </summary>
	private int Odds_Coin = 2;
	private int Odds_WoodSword = 3;
	private int Odds_IronSword = 4;
	private int Odds_CrystalSword = 5;
	private int Odds_Elder = 10;
	private int Odds_Girl = 20;
	private int Odds_Boy = 20;
	/// <summary>
	/// At most one flag is set at a time through Bet, and it picks which of Bet1, Bet2 and Bet3 is
	/// staked, paid and lit on the buttons. The else branches of StartPlaying may clear all three,
	/// and then the first one is set again.
	/// </summary>
	public bool BetBool1, BetBool2, BetBool3;
	// 哪個箱子
	public GameObject Box;
	// 箱子動畫
	private Animator BoxAnim;
	// 武器圖案位子
	public GameObject Weapon_Pos;
	// 武器動畫
	private Animator Weapon_PopUp;
	// 武器圖片
	private Sprite[] Weapon_Img;
	// 玩家目前等級 傷害
	private int LV, Weapon_Damage;
	/// <summary>
	/// Local gold balance. Awake loads it from ConsumableInfoBar, and every stake and payout is
	/// also passed to Base64 so the stored value moves with it. Update raises it back to 0 if it
	/// ever goes negative.
	/// </summary>
	public int coin;
	public int crystal;
	/// <summary>
	/// Stake amounts for the three bet buttons. setBetMoney resets them after each spin from the
	/// current coin tier, so a bet amount can change between spins.
	/// </summary>
	public int Bet1,Bet2,Bet3;
	/// <summary>
	/// Holds the last payout from calcPayout. DelayWinGoldAnim reads it 1.5 s later to draw the
	/// win number.
	/// </summary>
	private int lastPayout;
	public Text CoinText, CrystalText ,WinText, DamageText;
	public Transform[] NumPos;
	public MoneyImageControl[] MI;
	public Sprite[] MoneyImg, MoneyLightImg;
	public Sprite[] DarkKMB,LightKMB,WinKMB,WinNum;
	public ParticleSystem LineEffect;
	private SlotsBonus SB;
	private SlotsStop SS;
	private SlotsAnim SA;
	private SlotsUI SUI;
	private GoldPoolControl GPC;
	private WinNumImg WNI;
	private Deliverer Del;
	private ConsumableInfoBar ConI;

	/// <summary>
	/// Spins started since the last leaderboard call. RandomSprite shows the leaderboard at 30
	/// spins and sets it back to 0.
	/// </summary>
	private int counter = 0 ; 
	/// <summary>
	/// WeaponMode forces a roll of 704, which falls in the weapon band for any bet flag.
	/// GaruanteeMode forces a roll of 705 to 999, which always lands in a gold band. If both are
	/// true, the roll stays 0 and the spin is a miss.
	/// </summary>
	public bool WeaponMode = false , GaruanteeMode  = false;

	private static Dictionary<String, int> ex;
	/// <summary>
	/// Every GameObject.Find name must exist in the scene, or the matching field stays null and
	/// later calls throw. SlotsBonus and SlotsStop start disabled so the reels stay still until
	/// StartSlots enables SlotsBonus.
	/// </summary>
	void Awake() {
		Del = GameObject.Find("Deliverer").GetComponent <Deliverer >() ; 
		SB = GameObject.Find ("SlotRotateAndStop").GetComponent<SlotsBonus> ();
		SS = GameObject.Find ("SlotRotateAndStop").GetComponent<SlotsStop> ();
		SA = this.GetComponent<SlotsAnim> ();
		SUI = this.GetComponent<SlotsUI> ();
		BoxAnim = GameObject.Find ("GoldStartPos").GetComponent<Animator> ();
		Weapon_PopUp = GameObject.Find ("Canvas/Weapon_Pop").GetComponent<Animator> ();
		Weapon_Img = Resources.LoadAll<Sprite> ("weapon");
		GPC = GameObject.Find ("Gold_Pool").GetComponent<GoldPoolControl> ();
		WNI = WinAnim.GetComponentInChildren<WinNumImg> ();
		LineEffect = GameObject.Find ("Line").GetComponent<ParticleSystem>();
		ConI = GameObject.Find ("Canvas/Top_UI").GetComponent<ConsumableInfoBar>();

		// The first bet button starts out selected.
		BetBool1 = true;
		BetBool2 = false;
		BetBool3 = false;
		SB.enabled = false;
		SS.enabled = false;
		StartGame = false;

		// Copies the stored balances into the local fields and labels. "n0" formats with group
		// separators and no decimals.
		coin = ConI.getGold ();
		crystal = ConI.getCrystal ();
		CoinText.text = coin.ToString("n0");
		CrystalText.text = crystal.ToString("n0");
	}

	/// <summary>
	/// Builds each OppNum entry by subtracting the next band width from the previous bound. For
	/// example, 1000 minus 12.5 times 10 gives 875, then 875 minus 75 gives 800.
	/// </summary>
	void Start () {
		for (int i = 0; i < OppNum.Length; ++i) {
			if(i == 0)
				OppNum [i] = (int)(1000 - opp [i] * 10);
			else
				OppNum [i] = (int)(OppNum [i-1] - opp [i] * 10);
		}
		// setBetMoney already calls setButtonBool, so the second call only sets the same button
		// sprites again.
		setBetMoney ();
		setButtonBool ();

		// Loads the level that sets weapon damage in RandomSprite, from a stored value read
		// through Base64.
		LV = Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14);
	}

	/// <summary>
	/// Keeps coin from going below zero. setBetMoney has no bet tier for negative values, so
	/// without this the bet amounts would stay as they were.
	/// </summary>
	void Update () {
		if (coin < 0)
			coin = 0;
	}

	/// <summary>
	/// Does nothing unless StartPlaying has set StartGame. Otherwise it counts the spin, enables
	/// the reel animation and bonus spinner, and decides the result 0.5 s later.
	/// </summary>
	void StartSlots() {
		if (StartGame) {
			++counter;
			Audio_Manager.SEPlayOneShot (10);
			Audio_Manager.SEPlayOneShot (11);
			SA.enabled = true;
			SB.enabled = true;
			SB.StartSpeed = 20.0f;
			StartCoroutine(RandomSprite (0.5f));
		}
	}

	/// <summary>
	/// Sprite BtnS[0] marks the selected bet button and BtnS[1] marks the others.
	/// </summary>
	private void setButtonBool() {
		if (BetBool1)
			SUI.BtnObj [0].GetComponent<Image> ().overrideSprite = SUI.BtnS [0];
		else
			SUI.BtnObj [0].GetComponent<Image> ().overrideSprite = SUI.BtnS [1];

		if (BetBool2)
			SUI.BtnObj [1].GetComponent<Image> ().overrideSprite = SUI.BtnS [0];
		else
			SUI.BtnObj [1].GetComponent<Image> ().overrideSprite = SUI.BtnS [1];

		if (BetBool3)
			SUI.BtnObj [2].GetComponent<Image> ().overrideSprite = SUI.BtnS [0];
		else
			SUI.BtnObj [2].GetComponent<Image> ().overrideSprite = SUI.BtnS [1];
	}

	/// <summary>
	/// The string only picks which flag is set. The amount staked is whatever setBetMoney last put
	/// in Bet1, Bet2 or Bet3, so it need not match the label. Any other string leaves the flags
	/// unchanged.
	/// </summary>
	public void Bet(string name) {
		switch (name) {
		case "500":
			Audio_Manager.SEPlayOneShot (6);
			BetBool1 = true;
			BetBool2 = false;
			BetBool3 = false;
			break;
		case "1000":
			Audio_Manager.SEPlayOneShot (6);
			BetBool1 = false;
			BetBool2 = true;
			BetBool3 = false;
			break;
		case "5000":
			Audio_Manager.SEPlayOneShot (7);
			BetBool1 = false;
			BetBool2 = false;
			BetBool3 = true;
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Takes the stake for the selected flag and starts a spin. A flag whose stake cannot be
	/// covered is cleared.
	/// </summary>
	public void StartPlaying() {

		// With no gold, the selection goes back to the first button, the no-money UI is shown, and
		// no spin starts.
		if (coin > 0) {
			// Each flag is checked against the balance left after any earlier deduction. The
			// interactable writes in these branches are overwritten at the end of the block.
			if (BetBool1 && coin >= Bet1) {
				SUI.Btn [3].interactable = true;
				coin -= Bet1;
				Base64.consumeGold (Bet1);
			} else {
				BetBool1 = false;
				SUI.Btn [3].interactable = false;
			}
			if (BetBool2 && coin >= Bet2) {
				SUI.Btn [3].interactable = true;
				coin -= Bet2;
				Base64.consumeGold (Bet2);
			} else {
				BetBool2 = false;
				SUI.Btn [3].interactable = false;
			}
			if (BetBool3 && coin >= Bet3) {
				SUI.Btn [3].interactable = true;
				coin -= Bet3;
				Base64.consumeGold (Bet3);
			} else {
				BetBool3 = false;
				SUI.Btn [3].interactable = false;
			}

			// If no flag survived the balance checks, for example when coin is 5 and Bet1 is 10,
			// the spin is cancelled and the selection goes back to the first button.
			if (BetBool1 || BetBool2 || BetBool3) {
				StartGame = true;
			}
			else {
				StartGame = false;
				SUI.setnoMoney ();
				BetBool1 = true;
				BetBool2 = false;
				BetBool3 = false;
			}

			// The handle animation runs only when a spin really starts, and StartSlots uses the
			// same StartGame check.
			HandleAnim.SetBool ("Start", StartGame);
			StartSlots ();
			// The spin button is enabled again whatever the outcome above.
			SUI.Btn [3].interactable = true;
		} else {
			BetBool1 = true;
			BetBool2 = false;
			BetBool3 = false;
			SUI.setnoMoney ();
		}
		// Shows the balance right after the stake is taken. Payouts added later show up when
		// setBetMoney or DelayWinWeaponAnim refreshes this label.
		CoinText.text = coin.ToString ("n0");
	}

	/// <summary>
	/// Decides the spin. One 0 to 999 roll is matched against the OppNum bands from the highest
	/// down. A gold band puts three matching sprites on the reels and pays every set flag. A narrow
	/// band just under the girl band gives a weapon, and anything else is a miss.
	/// </summary>
	IEnumerator RandomSprite(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		// The default of 0 is used only when both modes are on, and it falls into the miss branch.
		int bounesR = 0 ; 
		if (!WeaponMode && !GaruanteeMode) 
			bounesR = UnityEngine.Random.Range (0, 1000);
		else if (WeaponMode && !GaruanteeMode)
			bounesR = OppNum[6] - 1 ;
		else if (!WeaponMode && GaruanteeMode)
			bounesR = UnityEngine.Random.Range (OppNum[6] , 1000);
		
		// The extra cubes get random images of any symbol, drawn independently, and do not affect
		// the result.
		for(int i = 0 ; i <otherCube.Length ; ++i)
		{
			int otherR = UnityEngine.Random.Range (0, BounesImg.Length);
			otherCube [i].GetComponent<SpriteRenderer> ().sprite = BounesImg [otherR];
		}


		SpriteRenderer bo1 = bounes1.GetComponent<SpriteRenderer> ();
		SpriteRenderer bo2 = bounes2.GetComponent<SpriteRenderer> ();
		SpriteRenderer bo3 = bounes3.GetComponent<SpriteRenderer> ();

		// Each gold band shows one sprite on all three reels. For each set flag it adds calcPayout
		// to coin, saves the same amount, reports it and schedules the win display. The sprite
		// indices are coin 6, wood sword 5, iron sword 4, crystal sword 3, elder 0, boy 1 and girl
		// 2.
		if (bounesR >= OppNum [0]) {
			print ("第"+counter+"次拉霸，金幣 賠率" + Odds_Coin  + "%");
			bo1.sprite = BounesImg [6];
			bo2.sprite = BounesImg [6];
			bo3.sprite = BounesImg [6];

			// calcPayout is called three times per flag with the same arguments, and each call
			// leaves the same value in lastPayout. With Bet1 at 10 and Odds_Coin at 2, 20 is added
			// and saved.
			if (BetBool1) {
				coin += calcPayout (Bet1, Odds_Coin);
				Base64.depositGold (calcPayout (Bet1, Odds_Coin));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Coin, Bet1, calcPayout (Bet1, Odds_Coin));
				setWinText();
			}
			if (BetBool2) {
				coin +=  calcPayout (Bet2, Odds_Coin);
				Base64.depositGold (calcPayout (Bet2, Odds_Coin));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Coin, Bet2,  calcPayout (Bet2, Odds_Coin));
				setWinText();
			}	
			if (BetBool3) {
				coin +=  calcPayout (Bet3, Odds_Coin);
				Base64.depositGold (calcPayout (Bet3, Odds_Coin));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Coin, Bet3,  calcPayout (Bet3, Odds_Coin));
				setWinText();
			}
		} else if (bounesR >= OppNum [1]) {
			print ("第"+counter+"次拉霸，木劍 賠率" + Odds_WoodSword + "%");
			bo1.sprite = BounesImg [5];
			bo2.sprite = BounesImg [5];
			bo3.sprite = BounesImg [5];

			if(BetBool1) {
				coin += calcPayout (Bet1, Odds_WoodSword);
				Base64.depositGold (calcPayout (Bet1, Odds_WoodSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_WoodSword, Bet1, calcPayout (Bet1, Odds_WoodSword));
				setWinText();
			}
			if(BetBool2)  {
				coin +=  calcPayout (Bet2, Odds_WoodSword);
				Base64.depositGold (calcPayout (Bet2, Odds_WoodSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_WoodSword, Bet2, calcPayout (Bet2, Odds_WoodSword));
				setWinText();
			}
			if(BetBool3)  {
				coin +=  calcPayout (Bet3, Odds_WoodSword);
				Base64.depositGold (calcPayout (Bet3, Odds_WoodSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_WoodSword, Bet3, calcPayout (Bet3, Odds_WoodSword));
				setWinText();
			}
		} else if (bounesR >= OppNum [2]) {
			print ("第"+counter+"次拉霸，鐵劍 賠率" + Odds_IronSword + "倍");
			bo1.sprite = BounesImg [4];
			bo2.sprite = BounesImg [4];
			bo3.sprite = BounesImg [4];

			if(BetBool1) {
				coin +=  calcPayout (Bet1, Odds_IronSword);
				Base64.depositGold (calcPayout (Bet1, Odds_IronSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_IronSword, Bet1, calcPayout (Bet1, Odds_IronSword));
				setWinText();
			}
			if(BetBool2) {
				coin +=  calcPayout (Bet2, Odds_IronSword);
				Base64.depositGold (calcPayout (Bet2, Odds_IronSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_IronSword, Bet2, calcPayout (Bet2, Odds_IronSword));
				setWinText();
			}
			if(BetBool3)  {
				coin +=  calcPayout (Bet3, Odds_IronSword);
				Base64.depositGold (calcPayout (Bet3, Odds_IronSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_IronSword, Bet3, calcPayout (Bet3, Odds_IronSword));
				setWinText();
			}
		} else if (bounesR >= OppNum [3]) {
			print ("第"+counter+"次拉霸，水晶劍 賠率" + Odds_CrystalSword + "倍");
			bo1.sprite = BounesImg [3];
			bo2.sprite = BounesImg [3];
			bo3.sprite = BounesImg [3];

			if (BetBool1) {
				coin +=  calcPayout (Bet1, Odds_CrystalSword);
				Base64.depositGold (calcPayout (Bet1, Odds_CrystalSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_CrystalSword, Bet1,  calcPayout (Bet1, Odds_CrystalSword));
				setWinText();
			}
			if (BetBool2) {
				coin +=  calcPayout (Bet2, Odds_CrystalSword);
				Base64.depositGold (calcPayout (Bet2, Odds_CrystalSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_CrystalSword, Bet2,  calcPayout (Bet2, Odds_CrystalSword));
				setWinText();
			}
			if (BetBool3) {
				coin +=  calcPayout (Bet3, Odds_CrystalSword);
				Base64.depositGold (calcPayout (Bet3, Odds_CrystalSword));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_CrystalSword, Bet3,  calcPayout (Bet3, Odds_CrystalSword));
				setWinText();
			}
		} else if (bounesR >= OppNum [4]) {
			print ("第"+counter+"次拉霸，村長 賠率" + Odds_Elder + "倍");
			bo1.sprite = BounesImg [0];
			bo2.sprite = BounesImg [0];
			bo3.sprite = BounesImg [0];

			if (BetBool1) {
				coin +=  calcPayout (Bet1, Odds_Elder);
				Base64.depositGold (calcPayout (Bet1, Odds_Elder));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Elder, Bet1, calcPayout (Bet1, Odds_Elder));
				setWinText();
			}
			if (BetBool2) {
				coin +=  calcPayout (Bet2, Odds_Elder);
				Base64.depositGold (calcPayout (Bet2, Odds_Elder));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Elder, Bet2, calcPayout (Bet2, Odds_Elder));
				setWinText();
			}
			if (BetBool3) {
				coin +=  calcPayout (Bet3, Odds_Elder);
				Base64.depositGold (calcPayout (Bet3, Odds_Elder));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Elder, Bet3,  calcPayout (Bet3, Odds_Elder));
				setWinText();
			}
		} else if (bounesR >= OppNum [5]) {
			print ("第"+counter+"次拉霸，男主 賠率" + Odds_Boy + "倍");
			bo1.sprite = BounesImg [1];
			bo2.sprite = BounesImg [1];
			bo3.sprite = BounesImg [1];

			if(BetBool1) {
				coin +=  calcPayout (Bet1, Odds_Boy);
				Base64.depositGold (calcPayout (Bet1, Odds_Boy));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Boy, Bet1, calcPayout (Bet1, Odds_Boy));
				setWinText();
			}
			if(BetBool2) {
				coin +=  calcPayout (Bet2, Odds_Boy);
				Base64.depositGold (calcPayout (Bet2, Odds_Boy));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Boy, Bet2, calcPayout (Bet2, Odds_Boy));
				setWinText();
			}
			if(BetBool3)  {
				coin +=  calcPayout (Bet3, Odds_Boy);
				Base64.depositGold (calcPayout (Bet3, Odds_Boy));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Boy, Bet3,  calcPayout (Bet3, Odds_Boy));
				setWinText();
			}
		} else if (bounesR >= OppNum [6]) {
			print ("第"+counter+"次拉霸，女主 賠率" + Odds_Girl + "倍");
			bo1.sprite = BounesImg [2];
			bo2.sprite = BounesImg [2];
			bo3.sprite = BounesImg [2];

			if(BetBool1)  {
				coin +=  calcPayout (Bet1, Odds_Girl);
				Base64.depositGold (calcPayout (Bet1, Odds_Girl));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Girl, Bet1, calcPayout (Bet1, Odds_Girl));
				setWinText();
			}
			if(BetBool2)  {
				coin +=  calcPayout (Bet2, Odds_Girl);
				Base64.depositGold (calcPayout (Bet2, Odds_Girl));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Girl, Bet2, calcPayout (Bet2, Odds_Girl));
				setWinText();
			}
			if(BetBool3) {
				coin +=  calcPayout (Bet3, Odds_Girl);
				Base64.depositGold (calcPayout (Bet3, Odds_Girl));
				AnalyticsConrtorl.Report_SlotMachine_Analytics (Odds_Girl, Bet3,  calcPayout (Bet3, Odds_Girl));
				setWinText();
			}
		} else if ((BetBool1 && bounesR == OppNum[6]-1) ||
		           (BetBool2 && bounesR >= OppNum[6]-2) ||
			       (BetBool3 && bounesR >= OppNum[6]-5)) {
			
			// The weapon band widens with the bet flag: one roll value (704) for the first flag,
			// two (703 and 704) for the second, and five (700 to 704) for the third. No gold is
			// paid in this branch.
			print ("第"+counter+"次拉霸，特別獎 送武器");
			// Damage grows with level as e to the LV/120, times 6, times the square root of LV,
			// rounded and then scaled by a random 0.8 to 1.2 and truncated. At LV 120 the base is
			// about 179, giving 143 to 214. At LV 0 the base is 0.
			Weapon_Damage = (int)(Mathf.Round (Mathf.Exp (LV / 120f) * 6 * Mathf.Pow (LV, 0.5f)) * UnityEngine.Random.Range (0.8f, 1.2f));
			// Damage is at least 1, which covers the level 0 case.
			Weapon_Damage = Weapon_Damage <= 0 ? 1 : Weapon_Damage;
			// Runs after Weapon_Damage is set because setWeaponName writes that value to
			// DamageText.
			int rw = setWeaponName ();
			// Packs weapon index, level and damage as float components of one Vector3, the form
			// Base64.StashInWeapon and the analytics call take.
			Vector3[] tmp = {new Vector3 (rw, LV, Weapon_Damage)};
			print ("tmp:" + tmp [0]);
			Base64.StashInWeapon (tmp);
			AnalyticsConrtorl.Report_WeaponGet_Analytics (1, new Vector3 (rw, LV, Weapon_Damage));
			// Drawing without replacement from indices 0, 1 and 2 puts the three character sprites
			// on the reels in a random order, never three of a kind.
			for(int i=0; i<3 ; i++)
				weaponWinIndices.Add (i);
			int r1 = UnityEngine.Random.Range(0, weaponWinIndices.Count);
			int s1 = weaponWinIndices[r1];
			weaponWinIndices.RemoveAt (r1);
			int r2 = UnityEngine.Random.Range(0, weaponWinIndices.Count);
			int s2 = weaponWinIndices[r2];
			weaponWinIndices.RemoveAt (r2);
			int r3 = UnityEngine.Random.Range(0, weaponWinIndices.Count);
			int s3 = weaponWinIndices[r3];
			weaponWinIndices.RemoveAt (r3);
			bo1.sprite = BounesImg [s1];
			bo2.sprite = BounesImg [s2];
			bo3.sprite = BounesImg [s3];
			// The list is a field that outlives this call, and Clear leaves it empty for the next
			// spin whatever the draws removed.
			weaponWinIndices.Clear ();
			// Starts the owned-weapons save after the weapon has been stashed.
			StartCoroutine (DBIO.dbOwnedWep());
		}
		else {
			// The deny sound plays 2 s later, about when a win would start its display.
			StartCoroutine (setFailAudio(2.0f));
			print ("BetBool1:"+BetBool1 + " BetBool2:" + BetBool2 + " BetBool3:" + BetBool3 + " bounesR:" + bounesR);
			print ("第"+counter+"次拉霸，沒中");
			if (BetBool1)
				AnalyticsConrtorl.Report_SlotMachine_Analytics (0, Bet1, 0);
			if (BetBool2)
				AnalyticsConrtorl.Report_SlotMachine_Analytics (0, Bet2, 0);
			if (BetBool3)
				AnalyticsConrtorl.Report_SlotMachine_Analytics (0, Bet3, 0);

			// Misses draw three different sprites from index 3 upward, so the reels never show
			// three of a kind. BounesImg must hold at least 6 sprites or the third draw fails.
			for(int i=3; i<BounesImg.Length ; i++)
				missIndices.Add (i);
			int r1 = UnityEngine.Random.Range(0, missIndices.Count);
			int o1 = missIndices[r1];
			missIndices.RemoveAt (r1);
			int r2 = UnityEngine.Random.Range(0, missIndices.Count);
			int o2 = missIndices[r2];
			missIndices.RemoveAt (r2);
			int r3 = UnityEngine.Random.Range(0, missIndices.Count);
			int o3 = missIndices[r3];
			missIndices.RemoveAt (r3);
			bo1.sprite = BounesImg [o1];
			bo2.sprite = BounesImg [o2];
			bo3.sprite = BounesImg [o3];
			// This is a shared field and is cleared for the same reason as weaponWinIndices.
			missIndices.Clear ();
		}
		// Runs after every outcome, so the balance is saved after each spin whether it was a win
		// or not.
		StartCoroutine (DBIO.dbGold());
		// Every 30 spins, admobtest on the Canvas shows the leaderboard and the count starts over.
		if (counter >= 30) {
			GameObject.Find ("Canvas").GetComponent<admobtest> ().showLeaderBoard ();
			counter = 0;
		}

		// Runs 2.5 s later, after the win display coroutines. The bet tiers and labels then
		// reflect the new balance.
		Invoke ("setBetMoney", 2.5f);
		// A balance under 100 after the spin selects the first bet again and opens the ad pop-up 2
		// s later.
		if (coin < 100) {
			StartCoroutine (setADPop (2.0f));
		}
	}

	/// <summary>
	/// Resets the selection to the first bet before the pop-up opens.
	/// </summary>
	IEnumerator setADPop(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		BetBool1 = true;
		BetBool2 = false;
		BetBool3 = false;
		SUI.setAD_Pop_Up ();
	}

	/// <summary>
	/// Odds above 50 are read as percent, e.g. 150 on 1000 gives 1500. Odds up to 50 are plain
	/// multiples, e.g. 20 on 50 gives 1000. The result is also kept in lastPayout.
	/// </summary>
	private int calcPayout(int betMoney, int odds) {
		// Integer division truncates. Odds of 150 on a bet of 15 give 2250 / 100 = 22.
		if (odds > 50) {
			lastPayout = odds * betMoney;
			lastPayout /= 100;
			return lastPayout;
		} else {
			lastPayout = odds * betMoney;
			return lastPayout;
		}
	}

	/// <summary>
	/// The win display and gold burst run only while SlotsStop is disabled. When it is enabled the
	/// coin is still credited but nothing is shown.
	/// </summary>
	private void setWinText() {
		if (!SS.enabled) {
			StartCoroutine (DelayWinGoldAnim (1.5f));
			StartCoroutine (setShootGold (2.0f));
		}
	}

	/// <summary>
	/// Picks a random weapon, fills in the prize panel and schedules its animation and launch. It
	/// returns the index so the caller can store the same weapon.
	/// </summary>
	private int setWeaponName () {
		// One index serves both Del.WC and the sprites loaded from the "weapon" resources folder,
		// so both must list weapons in the same order, and the sprite array must be at least as
		// long.
		int rw = UnityEngine.Random.Range (0, Del.WC.Length);
		WinText.text = Lng_Control.Lng_translation (Del.WC[rw].wepName);
			DamageText.text = "" + Weapon_Damage;
		Weapon_Pos.GetComponent<Image> ().overrideSprite = Weapon_Img [rw];
		print ("WinText.text:" + WinText.text + "DamageText :" + DamageText.text + " Weapon_Img:" + Weapon_Img [rw].name);
		// The prize panel opens 1.5 s later and the weapon launches at 2 s, the same timing used
		// for gold wins.
		StartCoroutine (DelayWinWeaponAnim (1.5f));
		StartCoroutine (setShootWeapon (rw, 2.0f));
		print ("Rweapon:" + rw);
		return rw;
	}
	/// <summary>
	/// Draws lastPayout with digit sprites. Numbers over 3 digits are cut to their leading digits plus
	/// a suffix sprite, e.g. 2500 shows "2" and WinKMB[0], and 12345 shows "12" and WinKMB[0].
	/// </summary>
	IEnumerator DelayWinGoldAnim(float waitTime) {
		// All five digit slots are blanked and the first four moved back to their base x
		// positions, so nothing from the last win stays on screen.
		yield return new WaitForSeconds (waitTime);
		WNI.WinDisplay [0].sprite = null;
		WNI.WinDisplay [1].sprite = null;
		WNI.WinDisplay [2].sprite = null;
		WNI.WinDisplay [3].sprite = null;
		WNI.WinDisplay [4].sprite = null;
		WNI.WinDisplay [0].transform.position = new Vector3 (-6.2f, 0.2f, 0);
		WNI.WinDisplay [1].transform.position = new Vector3 (-5.6f, 0.2f, 0);
		WNI.WinDisplay [2].transform.position = new Vector3 (-5.0f, 0.2f, 0);
		WNI.WinDisplay [3].transform.position = new Vector3 (-4.4f, 0.2f, 0);
		// Each character minus '0' gives the digit value used as the WinNum index. For example,
		// '7' selects WinNum[7].
		string temp = lastPayout.ToString ();
		// Up to 999 every digit is shown. For example, 150 fills slots 0 to 2 with 1, 5 and 0.
		if (temp.Length <= 3) {
			for (int i = 0; i < temp.Length; ++i) {
				WNI.WinDisplay [i].sprite = WinNum [temp [i] - '0'];
			}
		} else if (temp.Length == 4) {
			// Four digits keep only the leading digit, and the suffix moves left to -5.4 to close
			// the gap.
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinKMB [0];
			WNI.WinDisplay [1].transform.position = new Vector3 (-5.4f, 0.2f, 0);
		} else if (temp.Length == 5) {
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinNum [temp [1] - '0'];
			WNI.WinDisplay [2].sprite = WinKMB [0];
			WNI.WinDisplay [2].transform.position = new Vector3 (-4.8f, 0.2f, 0);
		} else if (temp.Length == 6) {
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinNum [temp [1] - '0'];
			WNI.WinDisplay [2].sprite = WinNum [temp [2] - '0'];
			WNI.WinDisplay [3].sprite = WinKMB [0];
		} else if (temp.Length == 7) {
			// Seven to nine digits use the second suffix, WinKMB[1], in the same leading-digit
			// pattern. For example, 3,400,000 shows "3" and WinKMB[1].
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinKMB [1];
			WNI.WinDisplay [2].sprite = null;
			WNI.WinDisplay [3].sprite = null;
			WNI.WinDisplay [1].transform.position = new Vector3 (-5.4f, 0.2f, 0);
		}else if (temp.Length == 8) {
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinNum [temp [1] - '0'];
			WNI.WinDisplay [2].sprite = WinKMB [1];
			WNI.WinDisplay [3].sprite = null;
			WNI.WinDisplay [2].transform.position = new Vector3 (-4.8f, 0.2f, 0);
		} else if (temp.Length == 9) {
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinNum [temp [1] - '0'];
			WNI.WinDisplay [2].sprite = WinNum [temp [2] - '0'];
			WNI.WinDisplay [3].sprite = WinKMB [1];
			WNI.WinDisplay [3].transform.position = new Vector3 (-4.2f, 0.2f, 0);
		} else if (temp.Length == 10) {
			// Ten digits show only the leading digit with WinKMB[2]. The slot moved here is slot
			// 2, which is set empty, so the suffix in slot 1 keeps its base position.
			WNI.WinDisplay [0].sprite = WinNum [temp [0] - '0'];
			WNI.WinDisplay [1].sprite = WinKMB [2];
			WNI.WinDisplay [2].sprite = null;
			WNI.WinDisplay [3].sprite = null;
			WNI.WinDisplay [2].transform.position = new Vector3(-4.8f, 0.2f, 0);
		}
		// The win animation, box opening and line effect start only after the digits are placed.
		WinAnim.SetTrigger ("WinGoldT");
		BoxAnim.SetTrigger ("BoxOpen");
		LineEffect.Play ();
	}
	/// <summary>
	/// Refreshes the coin label and plays the weapon pop-up with the same box and line effect used
	/// for gold wins.
	/// </summary>
	IEnumerator DelayWinWeaponAnim(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		CoinText.text = coin.ToString ("n0");
		Weapon_PopUp.SetTrigger ("Win_Weapon");
		BoxAnim.SetTrigger ("BoxOpen");
		LineEffect.Play ();
	}
	/// <summary>
	/// The number passed to shootGold grows with the bet: 10, 20 or 30 for the first, second or
	/// third flag. If no flag is set, only the sounds play.
	/// </summary>
	IEnumerator setShootGold(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		if (BetBool1) {
			GPC.shootGold (10);
		} else if (BetBool2) {
			GPC.shootGold (20);
		} else if (BetBool3) {
			GPC.shootGold (30);
		}
		Audio_Manager.SEPlayOneShot (12);
		Audio_Manager.SEPlayOneShot (8);
	}
	/// <summary>
	/// Launches the chosen weapon's image and plays its sounds. The index is the one setWeaponName
	/// drew.
	/// </summary>
	IEnumerator setShootWeapon (int RWeapon, float waitTime) {
		yield return new WaitForSeconds (waitTime);
		GPC.shootWeapon (RWeapon);
		Audio_Manager.SEPlayOneShot (13);
		Audio_Manager.SEPlayOneShot (8);
	}
	/// <summary>
	/// The enum value is cast because SEPlayOneShot takes an int index.
	/// </summary>
	IEnumerator setFailAudio(float waitTime) {
		yield return new WaitForSeconds (waitTime);
		Audio_Manager.SEPlayOneShot ((int)SoundLib.sound.Deny);
	}
	/// <summary>
	/// Scratch lists for drawing distinct reel sprites in RandomSprite. Each is cleared after use.
	/// </summary>
	List<int> missIndices = new List<int> ();
	List<int> weaponWinIndices = new List<int> ();
	/// <summary>
	/// Chooses the three bet amounts from the balance tier, redraws each button's amount with digit
	/// and suffix sprites, and lights the selected one. Call it after any balance change.
	/// </summary>
	public void setBetMoney() {
		setButtonBool ();

		CoinText.text = coin.ToString ("n0");
		// MI is rebuilt on each call from the first three SUI.Btn entries. Each Display slot is
		// first made fully transparent so digits from an earlier tier do not stay visible.
		MI = new MoneyImageControl[3];
		for(int i = 0; i < 3; ++i) {
			MI[i] = SUI.Btn[i].GetComponent<MoneyImageControl> ();
			MI [i].Display [0].color = new Color (1, 1, 1, 0);
			MI [i].Display [1].color = new Color (1, 1, 1, 0);
			MI [i].Display [2].color = new Color (1, 1, 1, 0);
			MI [i].Display [3].color = new Color (1, 1, 1, 0);
			MI [i].Display [4].color = new Color (1, 1, 1, 0);
		}
		// The tier boundaries are strict: 1,000,000 falls in the middle tier and 10,000 in the
		// lowest.
		if (coin > 1000000) {
			Bet1 = 1000;
			Bet2 = 10000;
			Bet3 = 100000;
			// Moves the digit anchors for this tier's label widths. Most lines reuse NumPos[0]'s
			// height for the y value.
			NumPos [0].position = new Vector3 (-1.5f, NumPos[0].position.y);
			NumPos [1].position = new Vector3 (-1.0f, NumPos[1].position.y);
			NumPos [5].position = new Vector3 (1.95f, NumPos[0].position.y);
			NumPos [6].position = new Vector3 (2.4f, NumPos[0].position.y);
			NumPos [7].position = new Vector3 (2.9f, NumPos[0].position.y);
			NumPos [10].position = new Vector3 (5.4f, NumPos[0].position.y);
			NumPos [11].position = new Vector3 (5.8f, NumPos[0].position.y);
			NumPos [12].position = new Vector3 (6.25f, NumPos[0].position.y);
			NumPos [13].position = new Vector3 (6.7f, NumPos[0].position.y);
			// MoneyImg and MoneyLightImg are picked by digit value and DarkKMB or LightKMB supply
			// the suffix. Here 1000 is drawn as 1 plus DarkKMB[0] or LightKMB[0], lit when this
			// button is selected.
			if (BetBool1) {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 0);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyLightImg [1];
				MI [0].Display [1].overrideSprite = LightKMB [0];
			} else {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 0);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyImg [1];
				MI [0].Display [1].overrideSprite = DarkKMB [0];
			}
			if (BetBool2) {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 1);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyLightImg [1];
				MI [1].Display [1].overrideSprite = MoneyLightImg [0];
				MI [1].Display [2].overrideSprite = LightKMB [0];
			} else {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 1);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyImg [1];
				MI [1].Display [1].overrideSprite = MoneyImg [0];
				MI [1].Display [2].overrideSprite = DarkKMB [0];
			}
			if (BetBool3) {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 1);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyLightImg [1];
				MI [2].Display [1].overrideSprite = MoneyLightImg [0];
				MI [2].Display [2].overrideSprite = MoneyLightImg [0];
				MI [2].Display [3].overrideSprite = LightKMB [0];
			} else {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 1);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyImg [1];
				MI [2].Display [1].overrideSprite = MoneyImg [0];
				MI [2].Display [2].overrideSprite = MoneyImg [0];
				MI [2].Display [3].overrideSprite = DarkKMB [0];
			}
		} else if (coin > 10000) {
			// Middle tier: 100 is drawn as three digits, while 1000 and 10000 are drawn as 1 and
			// 10 plus the suffix.
			Bet1 = 100;
			Bet2 = 1000;
			Bet3 = 10000;
			NumPos [0].position = new Vector3 (-1.8f, NumPos[0].position.y);
			NumPos [1].position = new Vector3 (-1.3f, NumPos[1].position.y);
			NumPos [2].position = new Vector3 (-0.8f, NumPos[0].position.y);
			NumPos [5].position = new Vector3 (2.15f, NumPos[0].position.y);
			NumPos [6].position = new Vector3 (2.65f, NumPos[0].position.y);
			NumPos [10].position = new Vector3 (5.6f, NumPos[0].position.y);
			NumPos [11].position = new Vector3 (6.05f, NumPos[0].position.y);
			NumPos [12].position = new Vector3 (6.55f, NumPos[0].position.y);
			if (BetBool1) {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 1);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyLightImg [1];
				MI [0].Display [1].overrideSprite = MoneyLightImg [0];
				MI [0].Display [2].overrideSprite = MoneyLightImg [0];
			} else {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 1);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyImg [1];
				MI [0].Display [1].overrideSprite = MoneyImg [0];
				MI [0].Display [2].overrideSprite = MoneyImg [0];
			}
			if (BetBool2) {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 0);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyLightImg [1];
				MI [1].Display [1].overrideSprite = LightKMB [0];
			} else {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 0);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyImg [1];
				MI [1].Display [1].overrideSprite = DarkKMB [0];
			}
			if (BetBool3) {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 0);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyLightImg [1];
				MI [2].Display [1].overrideSprite = MoneyLightImg [0];
				MI [2].Display [2].overrideSprite = LightKMB [0];
			} else {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 0);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyImg [1];
				MI [2].Display [1].overrideSprite = MoneyImg [0];
				MI [2].Display [2].overrideSprite = DarkKMB [0];
			}
		} else if (coin >= 0) {
			// Lowest tier: plain 10, 50 and 100 with no suffix. The second button's first digit is
			// index 5, so it reads 50.
			Bet1 = 10;
			Bet2 = 50;
			Bet3 = 100;
			NumPos [0].position = new Vector3 (-1.5f, NumPos[0].position.y);
			NumPos [1].position = new Vector3 (-1.0f, NumPos[1].position.y);
			NumPos [5].position = new Vector3 (2.15f, NumPos[0].position.y);
			NumPos [6].position = new Vector3 (2.65f, NumPos[0].position.y);
			NumPos [10].position = new Vector3 (5.6f, NumPos[0].position.y);
			NumPos [11].position = new Vector3 (6.05f, NumPos[0].position.y);
			NumPos [12].position = new Vector3 (6.55f, NumPos[0].position.y);
			if (BetBool1) {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 0);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyLightImg [1];
				MI [0].Display [1].overrideSprite = MoneyLightImg [0];
			} else {
				MI [0].Display [0].color = new Color (1, 1, 1, 1);
				MI [0].Display [1].color = new Color (1, 1, 1, 1);
				MI [0].Display [2].color = new Color (1, 1, 1, 0);
				MI [0].Display [3].color = new Color (1, 1, 1, 0);
				MI [0].Display [4].color = new Color (1, 1, 1, 0);
				MI [0].Display [0].overrideSprite = MoneyImg [1];
				MI [0].Display [1].overrideSprite = MoneyImg [0];
			}
			if (BetBool2) {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 0);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyLightImg [5];
				MI [1].Display [1].overrideSprite = MoneyLightImg [0];
			} else {
				MI [1].Display [0].color = new Color (1, 1, 1, 1);
				MI [1].Display [1].color = new Color (1, 1, 1, 1);
				MI [1].Display [2].color = new Color (1, 1, 1, 0);
				MI [1].Display [3].color = new Color (1, 1, 1, 0);
				MI [1].Display [4].color = new Color (1, 1, 1, 0);
				MI [1].Display [0].overrideSprite = MoneyImg [5];
				MI [1].Display [1].overrideSprite = MoneyImg [0];

				// Slot 2 of the second button is transparent in this tier, so clearing its sprite
				// has no visible effect.
				MI [1].Display [2].overrideSprite = null;
			}
			if (BetBool3) {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 0);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyLightImg [1];
				MI [2].Display [1].overrideSprite = MoneyLightImg [0];
				MI [2].Display [2].overrideSprite = MoneyLightImg [0];
			} else {
				MI [2].Display [0].color = new Color (1, 1, 1, 1);
				MI [2].Display [1].color = new Color (1, 1, 1, 1);
				MI [2].Display [2].color = new Color (1, 1, 1, 1);
				MI [2].Display [3].color = new Color (1, 1, 1, 0);
				MI [2].Display [4].color = new Color (1, 1, 1, 0);
				MI [2].Display [0].overrideSprite = MoneyImg [1];
				MI [2].Display [1].overrideSprite = MoneyImg [0];
				MI [2].Display [2].overrideSprite = MoneyImg [0];
			}
		}
	}
}
