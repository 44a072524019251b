/*
 * Spawns endless-mode enemies one at a time, using the counters and tables of the
 * EndlessEnemyGeneratorControl on the same object. Each frame, Update advances a timer while the
 * stage's spawn total is below its maximum. When the interval elapses, AddEnemy calls randomType
 * to choose a prefab, then creates it hidden, positions it, plays the birth effect and shows it.
 * Boss spawns also connect the shared boss health bar, which ResetBossUI hides again. When the
 * stage total is reached, the count is zeroed and the component disables itself, so Update stops
 * until it is enabled again.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndlessEnemyGenerator : MonoBehaviour 
{
	private GameObject EnemyType;
	private Transform EnemyGroup;
	private int[] tempEnemyTypeRange;
	private GameObject[] tempObj_arr;

	[HideInInspector]
	public GameObject BornEffect;
	private float GeneratorTimer;

	public float IntervalTime;
	private string tempString;
	private EndlessEnemyGeneratorControl GeneratorManger;

	private CharacterBehavior EnemyCharBehavior;
	private Slider BossHP;
	private Text BossHP_text;

	void Start () 
	{
		EnemyGroup=GameObject.Find("View/EnemyGroup").transform;

		GeneratorManger=GetComponent<EndlessEnemyGeneratorControl>();

		BossHP=GameObject.Find("UI/BossHP").GetComponentInChildren<Slider>();
		BossHP_text=GameObject.Find("UI/BossHP").GetComponentInChildren<Text>();
		BossHP.gameObject.SetActive(false);
		BossHP_text.gameObject.SetActive(false);
	}

	void Update () 
	{
		if(GeneratorManger.CurrentEnemyNum<GeneratorManger.MaxEnemyNum)
		{
			// The timer only runs while CurrentNum is below MaxNum, so once MaxNum spawns have
			// happened no enemy appears until CurrentNum drops below it.
			if(GeneratorManger.CurrentNum<GeneratorManger.MaxNum)
				GeneratorTimer+=Time.deltaTime;

			if(GeneratorTimer>=IntervalTime)
			{
				AddEnemy();
				GeneratorManger.CurrentNum++;
				GeneratorTimer=0;
			}
		}
		else
		{
			// Zeroing the count here lets the next stage start from 0 once this component is
			// enabled again.
			GeneratorManger.CurrentEnemyNum=0;
			enabled=false;
		}
	}

	public void ResetBossUI()
	{
		if(EnemyCharBehavior!=null)
			EnemyCharBehavior.IsBoss=false;
		
		BossHP.gameObject.SetActive(false);
		BossHP_text.gameObject.SetActive(false);
	}

	void AddEnemy()
	{
		randomType();
		GeneratorManger.CurrentEnemyNum++;

		// Both branches below replace this position, so the enemy only briefly exists far below
		// the view at y=-100.
		Vector3 TempPosition=new Vector3(0,-100,GeneratorManger.CurrentEnemyNum*-0.01f);
		GameObject TempEnemy=Instantiate(EnemyType,TempPosition,Quaternion.identity) as GameObject;
		
		// The enemy stays inactive while its values and position are set, and appears only after
		// the birth effect starts.
		TempEnemy.SetActive(false);

		EnemyCharBehavior=TempEnemy.GetComponent<CharacterBehavior>();
		EnemyCharBehavior.setValue(GeneratorManger.Stage,GeneratorManger.EnemyMode);

		// The birth effect is sized from the enemy's scale, e.g. an x scale of 1.5 gives a start
		// size of 3.
		BornEffect.GetComponent<ParticleSystem>().startSize=TempEnemy.transform.localScale.x*2;
		// Mode 0 is the boss mode that StageConversion returns for stages ending in 0.
		if(GeneratorManger.EnemyMode==0)
		{
			TempEnemy.transform.position=TempEnemy.GetComponent<SetBossStartPos>().TargetPos;
			BossHP.gameObject.SetActive(true);
			BossHP_text.gameObject.SetActive(true);
			EnemyCharBehavior.IsBoss=true;
			EnemyCharBehavior.HpDisplayScritp.setBossHP(BossHP,BossHP_text,EnemyCharBehavior);
			
		}
		else
		{
			// Ordinary enemies appear at a random point with x between -7 and 7 and y between -2.5
			// and 3.
			float temp_randomX=Random.Range(-7f,7f);
			float temp_randomY=Random.Range(-2.5f,3f);
			TempEnemy.transform.position=new Vector3(temp_randomX,temp_randomY,transform.position.z);
		}

		BornEffect.transform.position=new Vector3(TempEnemy.transform.position.x,TempEnemy.transform.position.y+1,TempEnemy.transform.position.z);
		BornEffect.GetComponent<ParticleSystem>().Play();
		TempEnemy.SetActive(true);


		// Attributes 0 to 3 map to element names; any other value leaves tempString as it was.
		switch(GeneratorManger.Attribute)
		{
		case 0:
			tempString="Earth";
			break;
		case 1:
			tempString="Water";
			break;
		case 2:
			tempString="Fire";
			break;
		case 3:
			tempString="Wind";
			break;
		}
		TempEnemy.transform.SetParent(EnemyGroup);	
	}

	public void randomType()
	{
		// Stage is an int, so the division truncates before Floor, e.g. stage 25 gives 24/10 = 2,
		// stages 1 to 10 give 0, and the result is held between 0 and 39.
		GeneratorManger.CurrentRangeLevel=Mathf.Clamp((int)Mathf.Floor((GeneratorManger.Stage-1)/10),0,39);

		switch(GeneratorManger.EnemyMode)
		{
		case 0:
			tempObj_arr=GeneratorManger.Boss_EnemyType;
			break;
			
		case 1:
			// StageOperation gives mode 1 a MaxEnemyNum of 0, so normally AddEnemy is not reached;
			// the null array skips the pick below.
			tempEnemyTypeRange=GeneratorManger.Boss_EnemyTypeRange[GeneratorManger.CurrentRangeLevel].TypeRange;
			tempObj_arr=null;
			break;
			
		case 2:
			tempEnemyTypeRange=GeneratorManger.small_EnemyTypeRange[GeneratorManger.CurrentRangeLevel].TypeRange;
			tempObj_arr=GeneratorManger.small_EnemyType;
			break;
			
		case 3:
			tempEnemyTypeRange=GeneratorManger.medium_EnemyTypeRange[GeneratorManger.CurrentRangeLevel].TypeRange;
			tempObj_arr=GeneratorManger.medium_EnemyType;
			break;
			
		case 4:
			break;
		}

		if(tempObj_arr!=null)
		{
			if(GeneratorManger.EnemyMode!=0)
			{
				// TypeRange holds indices into the prefab array, e.g. with TypeRange {2,5,7}, a
				// roll of 1 selects prefab 5.
				int temp=Random.Range(0,tempEnemyTypeRange.Length);
				EnemyType=tempObj_arr[tempEnemyTypeRange[temp]];
			}
			else
			{
				// Boss prefabs go one per ten stages, e.g. stage 30 gives index 2 and stage 10
				// gives index 0.
				int temp=GeneratorManger.Stage/10-1;
				temp=Mathf.Clamp(temp,0,40);
				EnemyType=tempObj_arr[temp];
			}
		}

	}
}
