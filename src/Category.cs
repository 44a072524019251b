/*
 * Shows a 31-slot weapon catalogue whose lock state is a string of '0'/'1' characters from
 * Base64.getCategoryList. Awake caches each slot's box image, weapon image and name text by scene
 * path. refreshCategory repaints every slot from the stored string, and unlockWeapon flips one
 * character to '1', saves the string and repaints.
 */
using UnityEngine;
using UnityEngine.UI;

public class Category : MonoBehaviour {
    private Deliverer Del;
    public GameObject newobj;
	// Use this for initialization
    public Sprite[] LockOrNot;
    public LngControl Lng_Control;
    private Image[] wepImages = new Image[31];
    private Image[] wepSlots = new Image[31];
    private Text[] wepNames = new Text[31];
    private Sprite[] wepSprites = new Sprite[31];
    /// <summary>
    /// Loop counter shared by every method; each loop resets it to 0 before use.
    /// </summary>
    int i;
	void Awake () {
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
        i = 0;
        while (i < wepImages.Length)
        {
            wepSlots[i] = GameObject.Find("UGUI/Category/CategoryMask/Boxes/WeaponBox" + i.ToString()).GetComponent<Image>();
            wepImages[i] = GameObject.Find("UGUI/Category/CategoryMask/Boxes/WeaponBox" + i.ToString() + "/Weapon").GetComponent<Image>();
            wepNames[i] = GameObject.Find("UGUI/Category/CategoryMask/Boxes/WeaponBox" + i.ToString() + "/Text").GetComponent<Text>();
            i++;
        }
        // Replaces the 31-element array; refreshCategory reads indexes 0 to 30 from it.
        wepSprites = Resources.LoadAll<Sprite>("weapon");

	}

    void Start()
    {
        refreshCategory();
    }
	// Update is called once per frame
	void Update () {
	
	}
    public void refreshCategory()
    {
        string catList = Base64.getCategoryList();
        i = 0;
        while (i < wepImages.Length)
        {
            
            // Each character is parsed as a digit that indexes LockOrNot, so '0' picks
            // LockOrNot[0] and '1' picks LockOrNot[1].
            wepSlots[i].overrideSprite = LockOrNot[int.Parse(catList[i].ToString())];
            wepNames[i].text = Lng_Control.Lng_translation(Del.WC[i].wepName);
            wepImages[i].overrideSprite = wepSprites[i];
            // A locked slot hides its weapon and overwrites the translated name with "???".
            if (int.Parse(catList[i].ToString()) == 0)
            {
                wepImages[i].enabled = false;
                wepNames[i].text = "???";
            }
            else if (int.Parse(catList[i].ToString()) == 1)
            {
                wepImages[i].enabled = true;
            }
            i++;
        }
    }
    public void unlockWeapon(int index)
    {
        string catList = Base64.getCategoryList();
        string newList = string.Empty;

        i = 0;
        while (i < 31)
        {

            if (i == index)
            {
                // Only a slot going from '0' to '1' gets the New_S marker, placed under that slot
                // at half scale.
                if (catList[index] == '0')
                {
                    print("******INSTANTIATE NEW******");
                    GameObject tempObj = Instantiate(newobj, Vector3.zero, Quaternion.identity) as GameObject;
                    tempObj.transform.SetParent(wepSlots[i].transform);
                    tempObj.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                    tempObj.GetComponent<New_S>().enabled = true;
                }
                newList += "1";
            }
            else
            {

                newList += catList[i].ToString();
            }
            i++;
        }
        Base64.saveCategoryList(newList);
        refreshCategory();
    }
}
