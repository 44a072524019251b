/*
 * Lets the player pick up the item in one shop inventory slot. Pressing an occupied slot shows the
 * shared DragItem image with this slot's icon, tags it with slot_no and starts it following;
 * releasing hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class SlotInShop : MonoBehaviour {
    public int slot_no;
    Deliverer Del;
	Image ChildItemIcon;
	Image DragItem;
	// Use this for initialization
	void Awake () {
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
		// slot_no must be set before Awake, because it picks the Slot object whose icon this
		// component reads.
		ChildItemIcon = GameObject.Find ("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/Slot" + slot_no + "/Item").GetComponent<Image> ();
        DragItem = GameObject.Find("UGUI/ShopPage/Window/DragItem").GetComponent<Image>();
    }
	
	void Start () {
       
    }

	void Update () {
	
	}

    void OnMouseDown() {
		if (Del.itemSlots [slot_no] != -1) {
			DragItem.enabled = true;
			DragItem.overrideSprite = ChildItemIcon.overrideSprite;
			DragItem.GetComponent<DragItem> ().SetEnableFollow (true, this.gameObject.name + ".OnMouseDown");
			DragItem.GetComponent<DragItem> ().item_no = slot_no;
		}
    }

    void OnMouseUp() {
		DragItem.enabled = false;
		DragItem.overrideSprite = null;
		DragItem.GetComponent<DragItem> ().SetEnableFollow (false, this.gameObject.name + ".OnMouseDown");
    }

	public void clearSlot() {
		ChildItemIcon.overrideSprite = null;
		ChildItemIcon.enabled = false;
	}
}
