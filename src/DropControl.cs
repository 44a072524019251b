/*
 * Pools item objects and places them in the world. Awake creates a fixed number of inactive
 * instances of each kind (30 light balls, 20 coins, 4 weapons and 3 scrolls) as children of this
 * object. Drop reuses inactive instances at a given position and calls DropItem with a kind code
 * from 0 to 3. Weapons also get a random sprite, and a vector of values is passed to
 * Base64.StashInWeapon. When a pool runs out, fewer items than asked for are dropped, and no new
 * instances are made.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropControl : MonoBehaviour
{
    LevelManager Level_Manager;

    public GameObject LightBall,Coin,Weapon,Scroll;
    /// <summary>
    /// These sizes cap how many items of each kind a single Drop call can place.
    /// </summary>
    private readonly int MaxCoin=20,MaxWeapon=4,MaxLightBall=30,MaxScroll=3;
    
    public Item[] LightBallGroup, CoinGroup, WeaponGroup, ScrollGroup;
	public Vector3[] WeaponLibrary;
	public List<Vector3> TempWeaponLibrary;
	public Sprite[] WeaponImages;
	int Index;

	void Awake()
	{
		Level_Manager = GameObject.Find("LevelManager").GetComponent<LevelManager> ();

		// The weapon sprite index in WeaponRandom is drawn from this array's length.
		WeaponImages = Resources.LoadAll<Sprite>("weapon");

        LightBallGroup = new Item[MaxLightBall];
        CoinGroup = new Item[MaxCoin];
        WeaponGroup = new Item[MaxWeapon];
        ScrollGroup = new Item[MaxScroll];
        for (int i = 0; i < MaxLightBall; i++)
        {
            GameObject mObject = Instantiate(LightBall, transform.position, Quaternion.identity) as GameObject;
            // The prefab must have Item on its root object, or this slot is null and Drop throws
            // on it.
            LightBallGroup[i] = mObject.GetComponent<Item>();
            mObject.transform.SetParent(this.transform);
            mObject.SetActive(false);
        }
        for (int i = 0; i < MaxCoin; i++)
        {
            GameObject mObject = Instantiate(Coin, transform.position, Quaternion.identity)as GameObject;
            CoinGroup[i] = mObject.GetComponent<Item>();
            mObject.transform.SetParent(this.transform);
            mObject.SetActive(false);
        }
        for (int i = 0; i < MaxWeapon; i++)
        {
            GameObject mObject = Instantiate(Weapon, transform.position, Quaternion.identity)as GameObject;
            WeaponGroup[i] = mObject.GetComponent<Item>();
            mObject.transform.SetParent(this.transform);
            mObject.SetActive(false);
        }
        for (int i = 0; i < MaxScroll; i++)
        {
            GameObject mObject = Instantiate(Scroll, transform.position, Quaternion.identity)as GameObject;
            ScrollGroup[i] = mObject.GetComponent<Item>();
            mObject.transform.SetParent(this.transform);
            mObject.SetActive(false);
        }
        
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Drop(string ItemName, int Num,Vector2 Pos)
    {
        // Index counts only the items placed by this call.
        Index = 0;
        switch(ItemName)
        {
            case "LightBall":
            {
                for(int i=0;i<MaxLightBall;i++)
                {
                    // An inactive object is treated as a free slot.
                    if(!LightBallGroup[i].gameObject.activeSelf)
                    {
                        LightBallGroup[i].transform.position=new Vector3(Pos.x,Pos.y,-0.1f);
                        LightBallGroup[i].DropItem(0);
                        Index++;
                        // A Num of 0 or less never matches, so every free object in the pool is
                        // dropped. Asking for 5 coins with 3 free places 3.
                        if(Index==Num)
                        {
                            break;
                        }
                    }
                }
                break;
            }
            case "Coin":
            {
                for (int i = 0; i < MaxCoin; i++)
                {
                    if (!CoinGroup[i].gameObject.activeSelf)
                    {
                        CoinGroup[i].transform.position = new Vector3(Pos.x, Pos.y, -0.1f);
                        CoinGroup[i].DropItem(1);
                        Index++;
                        if (Index == Num)
                        {
                            break;
                        }
                    }
                }
                break;
            }
            case "Weapon":
            {
                for (int i = 0; i < MaxWeapon; i++)
                {
                    if (!WeaponGroup[i].gameObject.activeSelf)
                    {
                        WeaponGroup[i].transform.position = new Vector3(Pos.x, Pos.y, -0.1f);
                        WeaponGroup[i].DropItem(2);
                        // The weapon sprite is chosen after DropItem, on the same SpriteRenderer.
                        WeaponRandom(WeaponGroup[i].gameObject.GetComponent<SpriteRenderer>());
                        Index++;
                        if (Index == Num)
                        {
                            break;
                        }
                    }
                }

                break;
            }
            case "Scroll":
            {
                for (int i = 0; i < MaxScroll; i++)
                {
                    if (!ScrollGroup[i].gameObject.activeSelf)
                    {
                        ScrollGroup[i].transform.position = new Vector3(Pos.x, Pos.y, -0.1f);
                        ScrollGroup[i].DropItem(3);
                        Index++;
                        if (Index == Num)
                        {
                            break;
                        }
                    }
                }

                break;
            }

        }
    }

	void WeaponRandom(SpriteRenderer Sprite_rander)
	{
		// The int Range excludes its upper bound, so the index is always valid. An empty sprite
		// folder would throw here.
		int mRandom = Random.Range (0, WeaponImages.Length);
		Sprite_rander.sprite = WeaponImages[mRandom];
		int level = Level_Manager.LevelNum;
		// For level 60 the third value is e^0.5 × 6 × √60 ≈ 1.649 × 6 × 7.746 ≈ 76.6. Scaled by
		// the 0.8–1.2 roll, that gives about 61 to 92 before rounding.
		Vector3 w = new Vector3 (mRandom, level, Mathf.Round(Mathf.Exp (level / 120f) * 6f * Mathf.Pow (level, 0.5f) * Random.Range (0.8f, 1.2f)));
		Base64.StashInWeapon (w);
		print ("武器圖片:" + w.x + " 武器樓層:" + w.y);

	}
}
