/*
 * Pre-creates MaxNum inactive bullets and places them at the points in Fixed_Pos, giving each one
 * RemoteMode_Control's damage. With TimeIntnterval zero, a single frame fills every point whose
 * pool slot is free, and then the emitter switches off. Otherwise each interval places one bullet,
 * and the emitter switches off after the last point.
 */
using UnityEngine;

public class Emitter_FixedPos : MonoBehaviour {

	public RemoteModeControl RemoteMode_Control;
	public GameObject Bullet_Prefab;
	public int MaxNum;
	public GameObject[] Bullet_Obj;
	private int CurrentNum;
	public Vector2[] Fixed_Pos;
	private float Timer;
	public float TimeIntnterval;
	void Awake () {
		Bullet_Obj = new GameObject[MaxNum];

		for(int i = 0 ;i < MaxNum;i++){
			// setSummon ties slot i to point i, so MaxNum must be at least Fixed_Pos.Length.
			Bullet_Obj[i] = Instantiate (Bullet_Prefab,transform.position,Quaternion.identity) as GameObject;
			Bullet_Obj [i].SetActive (false);
		}
		gameObject.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		
		if (TimeIntnterval == 0) {
			setSummon ();
			gameObject.SetActive (false);
		}else{
		Timer += Time.deltaTime;
			if (Timer >= TimeIntnterval) {
				setSummon (Timer);
				Timer = 0;
			}
			
		}
	}
	public void setSummon(){
		int pointNum = Fixed_Pos.Length;
		// Counts this firing only, so a bullet still out from the last one stops no later point.
		CurrentNum = 0;
		for (int i = 0; i < pointNum; i++) {

			if (!Bullet_Obj [i].activeSelf) {
				Bullet_Obj [i].SetActive (true);
				Bullet_Obj [i].transform.position = Fixed_Pos[i];
				Bullet_Obj [i].GetComponent <DamageObject>().DamageValue = (int)RemoteMode_Control.DamageValue;
				CurrentNum += 1;
				if (CurrentNum >= pointNum) {
					
					CurrentNum = 0;
					break;
				}
			}

		}
	}

	public void setSummon(float Timer){
		int pointNum = Fixed_Pos.Length;
		for (int i = 0; i < pointNum; i++) {

			if (!Bullet_Obj [i].activeSelf) {
				Bullet_Obj [i].SetActive (true);
				// CurrentNum carries over between intervals, so with three points the first three
				// intervals use points 0, 1 and 2; the emitter then switches off and restarts at
				// 0.
				Bullet_Obj [i].transform.position = Fixed_Pos[CurrentNum];
				Bullet_Obj [i].GetComponent <DamageObject>().DamageValue = (int)RemoteMode_Control.DamageValue;
				CurrentNum += 1;
				if (CurrentNum >= pointNum) {
					
					gameObject.SetActive (false);
					CurrentNum = 0;
					break;
				}
				break;
			}

		}
		
	}

	void OnDestroy(){
		foreach(GameObject one_obj in Bullet_Obj){
			Destroy (one_obj);
		}
	}

}
