/*
 * Holds the per-stage settings of endless mode and derives them from the stage number. AddStage
 * advances Stage, runs StageOperation up to LIMITED_LEVEL, and stores a new best stage through
 * Base64. Past the limit it zeroes the spawn counts and shows the proclamation UI. StageOperation
 * sets the attribute, the mode from StageConversion, the boss flag, the labels and the music. It
 * also sets the spawn counts that EndlessEnemyGenerator reads.
 */
using UnityEngine;


public class EndlessEnemyGeneratorControl : MonoBehaviour 
{
	public int Stage;
	public bool IsBoss;
	public int Attribute;//0:土 1:水 2:火 3:風
	public int EnemyMode;
	public int MaxNum;
	public int CurrentNum;
	public int CurrentRangeLevel;
	public EnemyTypeRange[] medium_EnemyTypeRange;
	public EnemyTypeRange[] small_EnemyTypeRange;
	public EnemyTypeRange[] Boss_EnemyTypeRange;
	/// <summary>
	/// In each Vector3 of these tables, x and y bound a random total enemy count for a range level,
	/// and z becomes MaxNum.
	/// </summary>
	public Vector3[] medium_EnemyNumRange;
	public Vector3[] small_EnemyNumRange;
	public Vector3[] Boss_EnemyNumRange;


	//enemyMode == 3
	public GameObject[] medium_EnemyType;
	//enemyMode == 2
	public GameObject[] small_EnemyType;
	//enemyMode ==0
	public GameObject[] Boss_EnemyType;

	public string Attribute_txt;
	public string EnemyMode_txt;

	public float CurrentEnemyNum;
	public int MaxEnemyNum;

	public int LIMITED_LEVEL=400;
	public AudioManager Audio_Manager;

	private proclamation proc;

	AudioSource BGM;
	void Awake()
	{
		Audio_Manager=GameObject.Find("AudioSource").GetComponent<AudioManager>();
		BGM=GameObject.Find("BGM").GetComponent<AudioSource>();
		proc=GameObject.Find("UI/proclamation").GetComponent<proclamation>();
		setRange();
	}
	void Start () 
	{
		proc.gameObject.SetActive(false);
	}

	void setRange()
	{

	}

	void Update () 
	{

	}


	public void StageOperation()
	{
		
		// The attribute changes every five stages and cycles through four values, e.g. stages 1 to
		// 5 give 0, stages 6 to 10 give 1, and stage 21 gives 20/5 % 4 = 0 again.
		Attribute=(int)Mathf.Floor((Stage-1)/5)%4;
		EnemyMode=StageConversion(Stage);

		// rangeLevel indexes the NumRange tables, e.g. stage 25 gives level 2.
		int rangeLevel=(Stage-1)/10;
		rangeLevel=Mathf.Clamp(rangeLevel,0,400);
		
		if(Stage%10==0)
			IsBoss=true;
		else
			IsBoss=false;

		
		switch(Attribute)
		{
		case 0:
			Attribute_txt="地";
			break;
		case 1:
			Attribute_txt="水";
			break;
		case 2:
			Attribute_txt="火";
			break;
		case 3:
			Attribute_txt="風";
			break;
		}
		// Non-boss stages keep clip 1 playing without restarting it, while a boss stage always
		// restarts with clip 0.
		if(EnemyMode!=0)
		{
			if(BGM.clip!=Audio_Manager.AllClip[1])
			{
				BGM.clip=Audio_Manager.AllClip[1];
				BGM.Play();
			}
		}
		else
		{
			BGM.clip=Audio_Manager.AllClip[0];
			BGM.Play();
		}

		switch(EnemyMode)
		{
		case 0:	
			// The float Random.Range result is truncated, e.g. x=3 and y=6 give 3 to 5, with 6
			// only on an exact maximum roll.
			MaxEnemyNum=(int)Random.Range(Boss_EnemyNumRange[rangeLevel].x,Boss_EnemyNumRange[rangeLevel].y);
			EnemyMode_txt="Boss";
			MaxNum=(int)Boss_EnemyNumRange[rangeLevel].z;
			break;
		case 1:
			EnemyMode_txt="不出怪";
			// With MaxEnemyNum at 0, the generator's Update zeroes its count and disables itself
			// without spawning; MaxNum keeps its previous value.
			MaxEnemyNum=0;
			break;
		case 2:
			MaxEnemyNum=(int)Random.Range(small_EnemyNumRange[rangeLevel].x,small_EnemyNumRange[rangeLevel].y);
			EnemyMode_txt="小怪";
			MaxNum=(int)small_EnemyNumRange[rangeLevel].z;
			break;
		case 3:
			MaxEnemyNum=(int)Random.Range(medium_EnemyNumRange[rangeLevel].x,medium_EnemyNumRange[rangeLevel].y);
			EnemyMode_txt="中怪";
			MaxNum=(int)medium_EnemyNumRange[rangeLevel].z;
			break;
		case 4:
			EnemyMode_txt="大怪";
			break;
		}
	}

	public void AddStage()
	{
		Stage++;
		// Stages up to LIMITED_LEVEL are configured normally; the first stage past it stops
		// spawning.
		if(Stage<LIMITED_LEVEL+1)
			StageOperation();
		else
		{
			MaxEnemyNum=0;
			MaxNum=0;

			proc.gameObject.SetActive(true);
		}

		// The stored best stage is replaced only when the new Stage exceeds it, including stages
		// past the limit.
		int highestLevel=Base64.loadDecrypted("HIGHESTLEVEL",12,14);
		int currentLevel=Stage;
		if(highestLevel<currentLevel)
			Base64.saveEncrypted("HIGHESTLEVEL",currentLevel,12,14);
	}

	public int StageConversion(int _Stage)
	{
		// The last digit of the stage picks the mode: 0 gives boss (0), 1 to 4 give small (2), 5
		// gives no enemies (1), and 6 to 9 give medium (3), so stage 37 gives 3.
		int temp_Stage=_Stage%10;
		int temp=0;
		
		switch(temp_Stage)
		{
		case 0:
			temp=0;
			break;
		case 1:
			temp=2;
			break;
		case 2:
			temp=2;
			break;
		case 3:
			temp=2;
			break;
		case 4:
			temp=2;
			break;
		case 5:
			temp=1;
			break;
		case 6:
			temp=3;
			break;
		case 7:
			temp=3;
			break;
		case 8:
			temp=3;
			break;
		case 9:
			temp=3;
			break;
			
		}
		
		if(_Stage==0)
			temp=1;
		return temp;
	}

	/// <summary>
	/// The wrapper class lets the Inspector serialize a list of index arrays, one TypeRange of
	/// prefab indices per range level.
	/// </summary>
	[System.Serializable]
	public class EnemyTypeRange
	{
		public int[] TypeRange;
	}
}
