/*
 * Runs the stage loop of an endless mode by counting kills against the generator's target for the
 * stage. KillEnemy raises KillNum, and reaching LevelTargetNum sets IsClear. Update then drives
 * Delay, which shows the clear caption and later calls NextStage unless setGameResult has cleared
 * CanNext. NextStage advances the generator, shows the caption for the stage and re-enables the
 * generator through setFight. setGameResult(true) stops the play timer and passes gold, stage,
 * total kills and best combo to the score display.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{
	public GoBack Go_Back;
	public bool CanNext;
	public AudioManager audioScritp;
	public CharacterBehavior PlayerBehavior;
	public bool IsInfiniteLevel;
	private float DelayTime;
	private float DelayTimer;

	public GameObject Enemy_Generator_Obj;
	[HideInInspector]

	public EndlessEnemyGeneratorControl Enemy_Generator_Control;
	public EndlessEnemyGenerator Enemy_Generator;

	public Animator StartCaption;
	public Animator StageCaption;
	private StageCaptionNum stageCaptionNum;
	public Animator ClearCaption;
	public Animator BossCaption;
	public Animator VictoryCaption;
	private bool IsVictory;
	public bool IsClear;

	public bool IsFight;



	public GameObject[] Enemy_arr;

	public FadeControl Fade_Control;
	public BackGroundControl BackGround_Control;

	private float GamePlaytimer;

	public int CurrentEnemyNum;
	public int KillNum;
	public int TotalKillNum;
	public int LevelNum;
	public int LevelTargetNum;
	public TextMesh CurrentLevelNum_txt;
	public TextMesh CurrentEnemyNum_txt;
	public TextMesh KillNum_txt;
	public TextMesh TargetNum_txt;
	public Animator Score_obj;
	public Animator Failure_obj;
	public ScoreCalculation ScoreControl;
	private int GoldBonus;
	private int LevelBonus;
	private int KillBonus;
	private int ComboBonus;
	private int TotalBonus;
	public CoinDisplay Coin_Display;

	public GameObject businessman;

	void Awake(){

		audioScritp = GameObject.Find("AudioSource").GetComponent<AudioManager> ();
		PlayerBehavior = GameObject.Find ("Player").GetComponent<CharacterBehavior> ();

		CanNext = true;
		GamePlaytimer = 0;
		KillNum = 0;
		TotalKillNum = 0;
		DelayTime = 2.2f;
		IsVictory = false;
		IsFight = false;
		stageCaptionNum = StageCaption.gameObject.GetComponent<StageCaptionNum> ();
		Fade_Control = GameObject.Find("UI/FadeView").GetComponent<FadeControl>();
		Fade_Control.gameObject.SetActive (false);
		Enemy_Generator = Enemy_Generator_Obj.GetComponent<EndlessEnemyGenerator>();
		Enemy_Generator_Control = Enemy_Generator_Obj.GetComponent<EndlessEnemyGeneratorControl>();
	}

	// Use this for initialization
	void Start () {
		StartCaption.SetTrigger ("show");
		// The target is read before StageOperation runs; NextStage reads MaxEnemyNum again after
		// each AddStage.
		LevelTargetNum = Enemy_Generator_Control.MaxEnemyNum;
		Enemy_Generator_Control.StageOperation ();



	}

	// Update is called once per frame
	void Update () {
		
		if (!IsVictory) {
			GamePlaytimer += Time.deltaTime;
		}
		if (IsClear) {
			Delay ();
		}


	}

	public void KillEnemy(){
		KillNum += 1;
		TotalKillNum += 1;
		// Keeps the generator's live count in step with kills; on a clear it is set straight to
		// zero.
		Enemy_Generator_Control.CurrentNum -= 1;


		if (KillNum >= LevelTargetNum) {
			IsClear = true;
			IsFight = false;
			Enemy_Generator_Control.CurrentNum = 0;
		}

	}

	public void NextStage(){
		Enemy_Generator.ResetBossUI ();

		Enemy_Generator_Control.AddStage ();
		LevelNum = Enemy_Generator_Control.Stage;
		// Stages beyond LIMITED_LEVEL get no caption, no new target and no setFight call here.
		if (Enemy_Generator_Control.Stage < Enemy_Generator_Control.LIMITED_LEVEL+1) {
			
			// EnemyMode 0 shows the boss caption with sound 70, and any other mode shows the
			// numbered stage caption; mode 1 also calls showDoorAndBusinessman.
			if (Enemy_Generator_Control.EnemyMode ==0) {
				BossCaption.SetTrigger ("show");
				audioScritp.SEPlayOneShot (70);
			} else {
				stageCaptionNum.setStageCaptionNum (Enemy_Generator_Control.Stage);

				StageCaption.SetTrigger ("show");
			}
			if (Enemy_Generator_Control.EnemyMode ==1) {
				BackGround_Control.showDoorAndBusinessman ();
			} 

			LevelTargetNum = Enemy_Generator_Control.MaxEnemyNum;
			Invoke ("setFight", 1.5f);
		}
	}

	public void Delay(){
		DelayTimer += Time.deltaTime;
		// With DelayTime 2.2, the caption shows at 1.1 s, and then KillNum and the timer reset, so
		// NextStage follows 2.2 s later (3.3 s after the clear). The KillNum check lets the
		// caption fire only once per clear.
		if (DelayTimer >= DelayTime/2 && KillNum>0){
			if (LevelNum == 9999999) {
				VictoryCaption.SetTrigger ("show");		
			} else {
				ClearCaption.SetTrigger ("show");
			}

			DelayTimer = 0;
			KillNum = 0;

		}
		if (DelayTimer >= DelayTime && CanNext) {
			IsClear = false;
			DelayTimer = 0;

			NextStage ();

		}
	}

	public int getLevelNum(){

		return LevelNum;
	}

	public int getCurrentEnemyNum(){

		return CurrentEnemyNum;
	}

	public void setGameResult(bool Victory){
		// Clearing CanNext stops Delay from starting another stage.
		CanNext = false;
		if (Victory) {

			if (businessman.activeSelf) {
				businessman.SetActive (false);
			}

			IsVictory = true;
			Score_obj.SetTrigger ("show");
			audioScritp.SEPlayOneShot (80);

			PlayerBehavior.Atk_Authority = 0;
			PlayerBehavior.CurrentHP = 0;

			GoldBonus = Coin_Display.totalValue;
			LevelBonus = Enemy_Generator_Control.Stage;
			KillBonus = TotalKillNum;
			ComboBonus = PlayerBehavior.ComboControl.MaxCombo;
			ScoreControl.setTotalScore (GoldBonus, LevelBonus, KillBonus, ComboBonus);
		} else {
			print ("錯誤喔!");
		}

	}

	void setFight(){

		IsFight = true;
		Enemy_Generator.enabled = true;
	}

}
