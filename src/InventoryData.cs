/*
 * Looks up the ten shop inventory slots once in Awake and caches each slot's SlotInShop, its
 * background Image and its child Item image. Slots below the stored slot count are painted empty
 * and the rest locked. Other code reaches the cached components through the index getters.
 * refreshAddBtnPos parks the add-slot button on the first locked slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryData : MonoBehaviour
{
    public Sprite[] slotImages;
    public Sprite lockedSlot;
    public Sprite emptySlot;

    public int maxSlots = 2;
    Image[] ChildItems = new Image[10];
    Image[] Slots = new Image[10];
    SlotInShop[] SISs = new SlotInShop[10];

    GameObject AddBtn;

    // Use this for initialization
    void Awake()
    {
        // The stored count is floored at 2, so a stored 0 or 1 still opens two slots.
        int temp = Base64.loadDecrypted("MAXSLOTS", 5, 7);
        maxSlots = temp <= 2 ? 2 : temp;

        for (int i = 0; i < 10; i++)
        {
            SISs[i] = GameObject.Find("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/Slot" + i).GetComponent<SlotInShop>();
            Slots[i] = GameObject.Find("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/Slot" + i).GetComponent<Image>();
            ChildItems[i] = GameObject.Find("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/Slot" + i + "/Item").GetComponent<Image>();
            if (i >= maxSlots)
            {
                Slots[i].overrideSprite = lockedSlot;
            }
            else
            {
                Slots[i].overrideSprite = emptySlot;
            }
            // Every slot starts with its item image cleared and hidden, whether it is locked or
            // open.
            ChildItems[i].overrideSprite = null;
            ChildItems[i].enabled = false;
        }

        AddBtn = GameObject.Find("UGUI/ShopPage/Window/Inventory/DisplayMask/Slots/AddSlot");
        refreshAddBtnPos();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Indices run from 0 to 9; any other index throws, because each array holds ten entries.
    /// </summary>
    public Image getChildItems(int index)
    {
        return ChildItems[index];
    }

    public Image getSlots(int index)
    {
        return Slots[index];
    }

    public SlotInShop GetSIS(int index)
    {
        return SISs[index];
    }

    /// <summary>
    /// With maxSlots 4 the button moves onto Slot4, the first locked slot. At 10 no slot is left to
    /// open, so the button is hidden. The button only follows maxSlots when this is called.
    /// </summary>
    public void refreshAddBtnPos() {
        if(maxSlots < 10) {
            AddBtn.transform.position = Slots[maxSlots].transform.position;
        } else {
            AddBtn.SetActive(false);
        }
    }
}
