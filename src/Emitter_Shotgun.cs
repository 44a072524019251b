/*
 * Fires a fan of TargetNum bullets, taken from a pool of MaxNum pre-created ones, out of the
 * emitter's position. Each bullet is turned Emitter_angle degrees from the one before, and
 * TargetObj's facing (the sign of its x scale) mirrors the whole fan. With TimeIntnterval zero the
 * full fan fires in one frame. Otherwise one bullet fires per interval, and the emitter switches
 * off after the last bullet of the fan.
 */
using UnityEngine;

public class Emitter_Shotgun : MonoBehaviour {

	public Transform TargetObj;
	public Vector3 Dir;
	public RemoteModeControl RemoteMode_Control;
	public GameObject Bullet_Prefab;
	public int MaxNum;
	public GameObject[] Bullet_Obj;
	private int CurrentNum;
	private float Timer;
	public float TimeIntnterval;
	public  int TargetNum = 8;
	public float Emitter_angle = 45;
	void Awake () {
		Bullet_Obj = new GameObject[MaxNum];

		for(int i = 0 ;i < MaxNum;i++){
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
		
		if (TargetObj != null) {
			Dir = LimeV3 (TargetObj.transform.localScale);
		} else {
			Dir = Vector3.one;
		}

		for (int i = 0; i < MaxNum; i++) {
			if (!Bullet_Obj [i].activeSelf) {


				Bullet_Obj [i].SetActive (true);
				Quaternion newDir = Quaternion.identity;
				// Angle = Emitter_angle·Dir.x·(CurrentNum − TargetNum/2); with 45 degrees, 8
				// bullets and Dir.x 1, bullet k gets 45k − 180, giving -180, -135 … 135.
				newDir.eulerAngles = new Vector3 (0, 0, Emitter_angle *CurrentNum * Dir.x - Emitter_angle * Dir.x * TargetNum/2);
				Bullet_Obj [i].transform.rotation = newDir;
				Bullet_Obj [i].transform.position = transform.position;
				Bullet_Obj [i].GetComponent <DamageObject>().DamageValue = (int)RemoteMode_Control.DamageValue;
				CurrentNum += 1;
				if (CurrentNum >= TargetNum) {

					CurrentNum = 0;
					break;
				}
			}

		}
	}

	public void setSummon(float Timer){

		if (TargetObj != null) {
			Dir = LimeV3 (TargetObj.transform.localScale);
		} else {
			Dir = Vector3.one;
		}

		for (int i = 0; i < MaxNum; i++) {

			if (!Bullet_Obj [i].activeSelf) {
				Bullet_Obj [i].SetActive (true);
				Quaternion newDir = Quaternion.identity;
				newDir.eulerAngles = new Vector3 (0, 0, Emitter_angle *CurrentNum*Dir.x - Emitter_angle * Dir.x * TargetNum/2);
				Bullet_Obj [i].transform.rotation = newDir;
				Bullet_Obj [i].transform.position = transform.position;
				Bullet_Obj [i].GetComponent <DamageObject>().DamageValue = (int)RemoteMode_Control.DamageValue;
				CurrentNum += 1;
				// CurrentNum persists across calls, so a fan cut short by busy pool slots
				// continues its angles on the next call.
				if (CurrentNum >= TargetNum) {

					gameObject.SetActive (false);
					CurrentNum = 0;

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
	/// <summary>
	/// Reduces x to its sign (1, -1 or 0) and keeps y and z; Vector3 is a struct, so the caller's
	/// scale stays unchanged.
	/// </summary>
	public Vector3 LimeV3(Vector3 V3){
		if (V3 [0] > 0) {
			V3[0] = 1;
		}else if(V3 [0] < 0) {
			V3[0] = -1;
		}
		else{
			V3 [0] = 0;
		}

		return V3;
	}
}
