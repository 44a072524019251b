/*
 * Forwards a slot's equip and sell button presses to BlacksmithSys with the slot's wepIndex.
 * BlacksmithSys renumbers wepIndex whenever it refreshes the slots, so it follows the weapon's
 * current list position.
 */
using UnityEngine;
using UnityEngine.UI;

public class WepSlotInfo : MonoBehaviour {

    public Button equip;
    public Button sell;
    public int wepIndex;
    public Text wepName;
    public Text wepDes;
    public Text wepAttr;
    public Image wepImage;
    public BlacksmithSys BSS;

    void Start() { }
    void Update() { }

    public void equipWep()
    {
        BSS.equipWep(wepIndex);
    }

    public void sellWep()
    {
        BSS.sellWep(wepIndex);
    }
}
