/*
 * Spawns copies of Summon_Obj one wave per ADD_INTERVAL seconds, and deactivates itself after
 * MaxNum waves. Awake fills SummonGroup with inactive copies, or with Summon_Obj itself when one
 * copy suffices, and passes DamageValue to each copy's BulletClass. At half the interval setPos
 * picks the spawn point, and at the full interval Update activates the first inactive entry there.
 * Character summons also get their health and displays reset. With IsOne set, each interval builds
 * fresh copies instead of reusing the pool.
 */
using UnityEngine;

public class RemoteModeControl : MonoBehaviour {

	/// <summary>
	/// When set, each wave builds new copies; when clear, the copies made in Awake are reused.
	/// </summary>
	public bool IsOne;
	public float DamageValue;
	public bool IsSetPos;
	public int PosMode;
	public Transform Target;
	public Vector2 PosRange_X;
	public Vector2 PosRange_Y;

	public float ADD_INTERVAL = 0.5f;
	public GameObject Summon_Obj;
	public GameObject[] SummonGroup;
	public int NeedNum;
	public int MaxNum;
	private Vector3 Pos;
	private int nowNum;

	private float Timer;


	// Use this for initialization
	void Awake () {
		Summon_Obj.SetActive (false);
		Target = GameObject.Find ("View/Player").transform;
		// One entry at least: the one-copy branches fill SummonGroup[0] when NeedNum is below 1.
		SummonGroup = new GameObject[NeedNum < 1 ? 1 : NeedNum];
		if (!IsOne) {
			
			// NeedNum above 1 makes that many detached copies; 1 or less reuses Summon_Obj itself
			// as the only entry.
			if(NeedNum > 1){
				for (int i = 0; i < NeedNum; i++) {

					GameObject Summon = Instantiate (Summon_Obj,transform.position,Quaternion.identity) as GameObject;
					SummonGroup [i] = Summon;

					if(SummonGroup [i].GetComponent <BulletClass>() != null){

						SummonGroup[i].GetComponent <BulletClass>().DamageValue = DamageValue;
					}
					Summon.SetActive (false);
					Summon.transform.SetParent (null);

					Summon_Obj.SetActive (false);
				}
			} else {
				if(Summon_Obj != null){
					SummonGroup [0] = Summon_Obj;
					SummonGroup [0].SetActive (false);
					// Only objects with a DamageObject are detached; others stay parented under
					// this emitter.
					if(SummonGroup[0].GetComponent <DamageObject>()!=null){
						SummonGroup [0].transform.SetParent (null);
					}
					if(SummonGroup [0].GetComponent <BulletClass>() != null){
					
						SummonGroup[0].GetComponent <BulletClass>().DamageValue = DamageValue;
					}
				}
			}


		} else {

			// With IsOne and a NeedNum of 1 or more, Awake leaves SummonGroup entries empty, and
			// the first interval fills them.
			if (NeedNum < 1) {
				SummonGroup [0] = Instantiate (Summon_Obj, transform.position, Quaternion.identity) as GameObject;
				Summon_Obj.SetActive (false);
				if(SummonGroup[0].GetComponent <DamageObject>()!=null){
					SummonGroup [0].transform.SetParent (null);
				}
				if(SummonGroup [0].GetComponent <BulletClass>() != null){
					
					SummonGroup[0].GetComponent <BulletClass>().DamageValue = DamageValue;
				}
			}


		}



	}

	// Update is called once per frame
	void Update () {
		Timer += Time.deltaTime;
		// The position is chosen at half the interval (0.25 s with the default 0.5), before the
		// summon appears at the full interval.
		if (Timer >= ADD_INTERVAL/2 && !IsSetPos) {
			IsSetPos = true;
			setPos ();
		}
		if (Timer >= ADD_INTERVAL && Summon_Obj != null) {
			
			if (!IsOne) {
					// Each wave activates at most the first inactive entry; if every entry is
					// active, the wave still counts toward MaxNum.
					for (int i = 0; i < SummonGroup.Length; i++) {
					if (!SummonGroup [i].activeSelf) {

						SummonGroup [i].SetActive (true);
						SummonGroup [i].transform.position  = Pos;
						if (SummonGroup [i].GetComponent<DamageObject>() != null) {
							SummonGroup [i].GetComponent<DamageObject> ().DamageValue = (int)DamageValue;
						}
						if (SummonGroup [i].GetComponent<CharacterBehavior>() != null){
							CharacterBehavior temCharacter = SummonGroup [i].GetComponent<CharacterBehavior>();
							temCharacter.enabled = true;
							// A character summon returns at MaxHP.y with its number and health
							// displays on, and setValue receives the current Stage of the
							// LevelManager's generator.
							temCharacter.CurrentHP = temCharacter.MaxHP.y;
							temCharacter.NumDosplayScritp.gameObject.SetActive(true);
							temCharacter.HpDisplayScritp.Temp_Obj.SetActive(true);
							temCharacter.HpDisplayScritp.setValue(1);
							temCharacter.setValue(GameObject.Find("LevelManager").GetComponentInChildren<EndlessEnemyGeneratorControl>().Stage,2);
							break;
						}

						break;
					}

				}

			}
			else {
				if(NeedNum > 1){
					for (int j = 0; j < NeedNum; j++) {

						// A copy the last interval left unused is never woken again.
						if (SummonGroup [j] != null && !SummonGroup [j].activeSelf) {
							Destroy (SummonGroup [j]);
						}
						GameObject Summon = Instantiate (Summon_Obj,transform.position,Quaternion.identity) as GameObject;
						SummonGroup [j] = Summon;
						if(SummonGroup [j].GetComponent <BulletClass>() != null){

							SummonGroup[j].GetComponent <BulletClass>().DamageValue = DamageValue;
						}
						Summon.SetActive (false);
						Summon.transform.SetParent (null);

						Summon_Obj.SetActive (false);
					}
				} else {

					if (Summon_Obj != null) {

						SummonGroup [0] = Instantiate (Summon_Obj, transform.position, Quaternion.identity) as GameObject;
						if(SummonGroup[0].GetComponent <DamageObject>()!=null){
							SummonGroup [0].transform.SetParent (null);
						}

						if (SummonGroup [0].GetComponent <BulletClass> () != null) {

							SummonGroup [0].GetComponent <BulletClass> ().DamageValue = DamageValue;
						}
					}
				}
				for (int i = 0; i < SummonGroup.Length; i++) {
					if (!SummonGroup [i].activeSelf) {

						SummonGroup [i].SetActive (true);
						SummonGroup [i].transform.position  = Pos;
						if (SummonGroup [i].GetComponent<DamageObject>() != null) {
							SummonGroup [i].GetComponent<DamageObject> ().DamageValue = (int)DamageValue;
						}
						if (SummonGroup [i].GetComponent<CharacterBehavior>() != null){
							CharacterBehavior temCharacter = SummonGroup [i].GetComponent<CharacterBehavior>();
							temCharacter.enabled = true;
							temCharacter.CurrentHP = temCharacter.MaxHP.y;
							temCharacter.NumDosplayScritp.gameObject.SetActive(true);
							temCharacter.HpDisplayScritp.Temp_Obj.SetActive(true);
							temCharacter.HpDisplayScritp.setValue(1);
							temCharacter.setValue(GameObject.Find("LevelManager").GetComponentInChildren<EndlessEnemyGeneratorControl>().Stage,2);
							break;
						}
						break;
					}

				}
			}
			Timer = 0;
			IsSetPos = false;
			nowNum += 1;


			// After MaxNum waves the counter resets and the emitter switches itself off, so a
			// later reactivation starts a new round.
			if (nowNum >= MaxNum) {
				nowNum = 0;
				gameObject.SetActive (false);
			}
		}
		
	}
	public void setPos(){
		switch (PosMode) {
		// Mode 0 picks both x and y within the ranges, mode 1 keeps the player's x and picks y,
		// and mode 2 uses this emitter's position; any other mode keeps the last Pos.
		case 0:
			Pos = new Vector3 (Random.Range (PosRange_X.x, PosRange_X.y), Random.Range (PosRange_Y.x, PosRange_Y.y), 0);
			break;
		case 1:
			Pos = new Vector3 (Target.position.x, Random.Range (PosRange_Y.x, PosRange_Y.y), 0);
			break;
		case 2:
			Pos = transform.position;
			for (int i = 0; i < SummonGroup.Length; i++) {
				

			
			}
			break;
		}
	}

	/// <summary>
	/// Destroys every pooled entry, including Summon_Obj itself when it serves as the single entry.
	/// </summary>
	public void DeleteSummon_Obj(){
		for (int i = 0; i < SummonGroup.Length; i++) {
		
			Destroy (SummonGroup[i]);
		}
	}
}
