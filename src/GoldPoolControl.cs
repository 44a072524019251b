/*
 * Pre-creates 30 coins and one weapon object in Awake and reuses them. shootGold launches inactive
 * coins from StartPos through GoldAnim.AddGold. shootWeapon swaps the weapon's sprite and
 * relaunches it through WeaponAnim.AddWeapon.
 */
using UnityEngine;

public class GoldPoolControl : MonoBehaviour {

	public GameObject GoldObj;
	public GameObject WeaponObj;
	public GameObject[] GoldPool;
	public GoldAnim[] GoldsAnim;
	WeaponAnim WeaponAnim;
	public Transform StartPos;
	public Sprite[] WeaponImg;
	int MaxNum;
	int index;
	
	void Awake () 
	{
		// Pool size is fixed at 30. A request for more coins, or one made while coins are still
		// flying, launches fewer.
		MaxNum = 30;
		GoldsAnim = new GoldAnim[MaxNum];
		GoldPool = new GameObject[MaxNum];
		for(int x = 0 ; x < MaxNum ; x ++)
		{
			GameObject g = Instantiate(GoldObj, this.transform.position, Quaternion.identity) as GameObject;
			GoldPool[x] = g;
			GoldsAnim[x] = g.GetComponent<GoldAnim>();
			g.SetActive(false);
		}
		// The prefab reference is replaced by its instance, so shootWeapon moves that single
		// instance.
		WeaponObj = Instantiate(WeaponObj, this.transform.position, Quaternion.identity) as GameObject;
		WeaponObj.SetActive (false);
		WeaponAnim = WeaponObj.GetComponent<WeaponAnim> ();
		// This overwrites any Inspector value with every sprite under the Resources path "weapon".
		// RWeapon must lie within that count.
		WeaponImg = Resources.LoadAll<Sprite> ("weapon");
	}

	void Start () {
	
	}

	void Update () {
	}

	public void shootGold(int Value)
	{
		// index counts the coins launched by this call. It is checked after each slot, so Value 5
		// with an idle pool launches slots 0–4. With Value 0 or less, slot 0 is still launched if
		// it is inactive, and the loop then stops.
		index = 0;
		for(int x = 0; x < MaxNum; x ++)
		{
			if(GoldPool[x].activeSelf == false)
			{
				GoldPool[x].transform.position = StartPos.position;
				GoldsAnim[x].AddGold();
				index ++;
			}
			if(index >= Value)
			{
				break;
			}
		}
	}

	public void shootWeapon(int RWeapon)
	{
		WeaponObj.GetComponent<SpriteRenderer> ().sprite = WeaponImg [RWeapon];
		WeaponObj.transform.position = StartPos.position;
		// A weapon that is still flying is restarted from StartPos.
		WeaponAnim.AddWeapon ();
		
	}
}
