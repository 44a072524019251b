/*
 * Scrolls three pairs of reel strips down by a fixed amount each frame and wraps each strip above
 * its partner once it drops past −30.16. This continues until both SlotsBonus and SlotsStop on
 * "SlotRotateAndStop" are disabled, and then the component disables itself. setRandomImg assigns
 * random sprites to the RandomImg transforms.
 */
using UnityEngine;

public class SlotsAnim : MonoBehaviour {

	public Transform bg1;
	public Transform bg2;
	public Transform bg3;
	public Transform bg11;
	public Transform bg22;
	public Transform bg33;
	public Sprite[] Img;
	public Transform[] RandomImg;
	float animSpeed = 0.8f;
	private SlotsBonus SB;
	private SlotsStop SS;
	
	void Start () {

		SB = GameObject.Find ("SlotRotateAndStop").GetComponent<SlotsBonus>();
		SS = GameObject.Find ("SlotRotateAndStop").GetComponent<SlotsStop>();
	}

	void Update () 
	{
		// animSpeed is per frame, not scaled by deltaTime, so the strips move 48 units per second
		// at 60 fps.
		bg1.position = new Vector3 (bg1.position.x, bg1.position.y - animSpeed, bg1.position.z);
		bg11.position = new Vector3 (bg11.position.x, bg11.position.y - animSpeed, bg11.position.z);
		bg2.position = new Vector3 (bg2.position.x, bg2.position.y - animSpeed, bg2.position.z);
		bg22.position = new Vector3 (bg22.position.x, bg22.position.y - animSpeed, bg22.position.z);
		bg3.position = new Vector3 (bg3.position.x, bg3.position.y - animSpeed, bg3.position.z);
		bg33.position = new Vector3 (bg33.position.x, bg33.position.y - animSpeed, bg33.position.z);
		SlotsMoving (bg1, bg11);
		SlotsMoving (bg11, bg1);
		SlotsMoving (bg2, bg22);
		SlotsMoving (bg22, bg2);
		SlotsMoving (bg3, bg33);
		SlotsMoving (bg33, bg3);
		// SlotsBonus enables SlotsStop before disabling itself, so both are off only after
		// SlotsStop closes.
		if (SB.enabled == false && SS.enabled == false) 
		{
			this.enabled = false;
		}
	}

	void SlotsMoving(Transform ObjA, Transform ObjB)
	{
		if(ObjA.position.y < -30.16f)
		{
			// If the partner is at y −9, the strip jumps to 12.2.
			ObjA.position = new Vector3(ObjA.position.x, ObjB.position.y + 21.2f, ObjA.position.z);
		}
	}

	public void setRandomImg()
	{
		for (int i = 0; i < RandomImg.Length; i ++) 
		{
			// Int Random.Range gives 0..Img.Length−1, and repeats across slots are allowed.
			int rImg = Random.Range (0, Img.Length);
			RandomImg [i].GetComponent<SpriteRenderer> ().sprite = Img [rImg];
		}
	}
}
