/*
 * Spawns enemies for ordinary levels from the per-level prefab lists in
 * EnemyGeneratorControlManager. Update runs only while LevelManager reports a fight, the elapsed
 * time is below MaxTime and fewer than MaxEnemy enemies exist. It then adds time and spawns at
 * each TargetTime. AddEnemy moves this generator to the spawn point, fires the birth effect there
 * and creates the prefab on that spot under the enemy group.
 */
using UnityEngine;

public class EnemyGenerator : MonoBehaviour {

	public bool IsBoss;//是否為Boss
	private AudioManager audioScritp;
	public bool IsRandom;//是否怪物為隨機
	public int EnemyType;//怪物種類編號
	private float GeneratorTimer;//記時器
	private float TargetTime;//現在時間加上INTERVAL
	public float MaxTime;//最大時間
	public float IntervalTime;//怪物生成時間間隔
	public int MaxEnemy;//一波最大怪物數量
	public GameObject BornEffect;//生成時特效
	private Transform EnemyGroup;//存放生成物件位置
	

	private EnemyGeneratorControlManager GeneratorManger;
	private LevelManager LevelManagerScritp;

	void Awake()
	{
		GeneratorManger=GameObject.Find("LevelManager").GetComponent<EnemyGeneratorControlManager>();
		EnemyGroup=GameObject.Find("View/EnemyGroup").transform;
		print("EnemyGroup:"+EnemyGroup);
	}
	void Start () 
	{
		LevelManagerScritp=GeneratorManger.LevelManagerScritp;
		audioScritp=LevelManagerScritp.audioScritp;

	}
	
	void Update () 
	{
		// TargetTime starts at 0, so the first enemy appears on the first frame where all three
		// conditions hold, and the timer pauses whenever one fails.
		if(LevelManagerScritp.IsFight)
		if(GeneratorTimer<MaxTime)
		if(LevelManagerScritp.getCurrentEnemyNum()<MaxEnemy){
			GeneratorTimer+=Time.deltaTime;//記時

			if(GeneratorTimer>=TargetTime)//時間到
			{
				AddEnemy(EnemyType);
				// The next spawn is scheduled from the current time, e.g. a spawn at 2.1 with an
				// interval of 1.5 sets the next one at 3.6.
				TargetTime=GeneratorTimer+IntervalTime;
			}
		}
	}



	void randomType()
	{
		// The random index covers the current level's whole prefab list.
		EnemyType=Random.Range(0,GeneratorManger.EnemyTypes[LevelManagerScritp.getLevelNum()].EnemyType.Length);
	}

	void AddEnemy(int index)
	{
		if(IsRandom)
		{
			// In random mode the type just picked is the one spawned.
			randomType();
			index=EnemyType;
			print("EnemyType:"+EnemyType);
		}

		if(!IsBoss)//一般怪
		{
			float temp_randomX=Random.Range(-7f,7f);
			float temp_randomY=Random.Range(-2.5f,3f);
			transform.position=new Vector3(temp_randomX,temp_randomY,transform.position.z);
		}
		else//Boss
		{		
			// Bosses always appear at the same fixed point.
			transform.position=new Vector3(4.74f,2.96f,transform.position.z);
		}
		BornEffect.transform.position=transform.position;
		BornEffect.GetComponent<ParticleSystem>().Play();

		int temp_levelNum=LevelManagerScritp.getLevelNum();
		print("LevelNum:"+temp_levelNum+"EnemyType"+EnemyType);
		print("index:"+index);
		GameObject tempEnemy=Instantiate(GeneratorManger.EnemyTypes
		                                  [temp_levelNum].EnemyType[index],
		                                  transform.position,Quaternion.identity) as GameObject;

		// The effect is sized from the enemy's scale, e.g. a scale of 2 gives a start size of 4.
		BornEffect.GetComponent<ParticleSystem>().startSize=tempEnemy.transform.localScale.x*2;
		tempEnemy.transform.SetParent(EnemyGroup);
		
	}

}
