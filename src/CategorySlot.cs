/*
 * Makes one catalogue slot clickable once its weapon image is showing. A click opens the
 * description window with the slot's sprite, its name and the description at Del.WC[wepNo], and
 * plays a sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class CategorySlot : MonoBehaviour {
    
    public int wepNo;
   public Image[] WeaponImg;
   private Text WeaponName;
    private Deliverer Del;
    private Description Des;
    void Awake()
    {
        
        WeaponImg = GetComponentsInChildren<Image>();
        WeaponName = GetComponentInChildren<Text>();
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
        Des = GameObject.Find("UGUI/Description/Window").GetComponent<Description>();
       
    }
	void Start () {
        StartCoroutine(WaitAndDelegate(0.1f));
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    IEnumerator WaitAndDelegate(float waitTime)
    {
        // The short wait lets startup code such as Category.refreshCategory set the weapon image's
        // enabled state first; a slot still locked then gets no listeners from this one-time
        // check.
        yield return new WaitForSeconds(waitTime);
        if (WeaponImg[1].enabled)
        {
            GetComponent<Button>().onClick.AddListener(() => PopoutDes());
            GetComponent<Button>().onClick.AddListener(() => GameObject.Find("AudioSource").GetComponent<AudioManager>().SEPlayOneShot(81));
        }
    }
    public void PopoutDes()
    {
        Des.DisplayDescription(WeaponImg[1].overrideSprite, WeaponName.text, Del.WC[wepNo].wepDes, new Vector3(0, 0, 45));
    }
}
