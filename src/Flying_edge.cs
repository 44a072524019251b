/*
 * Spawns a copy of a template projectile every shoottime seconds while the player is alive, giving
 * each copy TempObj's damage value.
 */
using UnityEngine;

public class Flying_edge : MonoBehaviour {

	public GameObject Flyingedge;
	public GameObject player;
	public GameObject TempObj;
	private GameObject clon;

	private int DammageValue;
	private float timer;
	public float shoottime;
	// Use this for initialization
	
	void Start () {
		player = GameObject.Find ("View/Player");

	}
	
	// Update is called once per frame
	void Update () {
		// The timer only runs while the player has HP, so firing stops when the player dies.
		if(player.GetComponent<CharacterBehavior>().CurrentHP > 0){
			timer += Time.deltaTime;
		}

		if (timer > shoottime) {
			Shoot();
			timer = 0;
		}
	
	}
	private void Shoot(){
		DammageValue = TempObj.GetComponent<DamageObject>().DamageValue;
		// The template is deactivated first, so each clone is created inactive and gets detached
		// before its scripts run.
		Flyingedge.SetActive (false);
		clon = Instantiate (Flyingedge, transform.position, transform.rotation) as GameObject;
		clon.transform.SetParent (null);
		clon.SetActive (true);
		// The clone's x scale is the player's x scale negated, so a player at 1 fires a clone at
		// -1.
		clon.transform.localScale = new Vector3(-player.transform.localScale.x, transform.localScale.y, transform.localScale.z);
		print ("DammageValue:"+DammageValue);
		clon.GetComponent<DamageObject> ().setDamage (DammageValue);

		Destroy (clon, 10);

	}
}
