/*
 * Drops the three bonus reels SL1–SL3 at StartSpeed units per second. When all three are below −7
 * it stops them, puts them back at y 7 and, half a second later, enables SlotsStop and disables
 * itself.
 */
using UnityEngine;

public class SlotsBonus : MonoBehaviour {

	private SlotsStop ST;
	public Transform sl1;
	public Transform sl2;
	public Transform sl3;
	public float StartSpeed = 20f;

	void Start () {
		ST = GameObject.Find ("SlotRotateAndStop").GetComponent<SlotsStop>();
		// Start overwrites any Inspector values for sl1–sl3 and StartSpeed.
		sl1 = GameObject.Find("SlotsMachine/BounesSlots/SL1").GetComponent<Transform>();
		sl2 = GameObject.Find("SlotsMachine/BounesSlots/SL2").GetComponent<Transform>();
		sl3 = GameObject.Find("SlotsMachine/BounesSlots/SL3").GetComponent<Transform>();
		StartSpeed = 20f;
	}

	void Update () {
		
		sl1.position = new Vector3(sl1.position.x, sl1.position.y - StartSpeed * Time.deltaTime, sl1.position.z);
		sl2.position = new Vector3(sl2.position.x, sl2.position.y - StartSpeed * Time.deltaTime, sl2.position.z);
		sl3.position = new Vector3(sl3.position.x, sl3.position.y - StartSpeed * Time.deltaTime, sl3.position.z);
		// The nested checks require all three reels to be below −7. At speed 20 a reel starting at
		// y 7 takes 14/20 = 0.7 s to get there.
		if(sl1.position.y < -7)
		{
			if(sl2.position.y < -7)
			{
				if(sl3.position.y < -7)
				{
					StartSpeed = 0f;
					sl1.position = new Vector3(sl1.position.x, 7, sl1.position.z);
					sl2.position = new Vector3(sl2.position.x, 7, sl2.position.z);
					sl3.position = new Vector3(sl3.position.x, 7, sl3.position.z);
					// After the reset all three are at 7 and the speed is 0, so this branch does
					// not fire again before the Invoke runs.
					Invoke("setSlotStop", .5f);
				}		
			}
		}
		if(StartSpeed <= 0f)
		{
			StartSpeed = 0f;
		}
	}

	void setSlotStop()
	{
		ST.enabled = true;
		this.enabled = false;
	}
}
