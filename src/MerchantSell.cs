/*
 * Acts as a drop target for selling items. While the left mouse button is held, it tints its image
 * whenever the drag item's position lies inside its collider. On release there, it opens the
 * shop's confirm window with the second button shown, filled with the dragged item's translated
 * name, sell price, icon and currency icon. The item is found through DragItem_S.item_no, an index
 * into Del.itemSlots whose value in turn indexes Del.ItemDataLists and the shop icons. Sell then
 * deposits the price, empties that slot and closes the window, relying on item_no still holding
 * the index from the drop.
 */
using UnityEngine;
using UnityEngine.UI;

public class MerchantSell : MonoBehaviour
{
	private BoxCollider2D selfCollider;
    private DragItem DragItem_S;
	private Deliverer Del;
	private InventoryData ID;
	private ShopMall SM;
	private ConsumableInfo CI;

	public LngControl Lng_Control;

	Text merchandizeText;
	Text sellAmountText;
	Text confirmText;
	Image merchandizeImage;
	Image sellImage;

    void Awake()
    {
        DragItem_S = GameObject.Find("UGUI/ShopPage/Window/DragItem").GetComponent<DragItem>();
        selfCollider = GetComponent<BoxCollider2D>();
		Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
		ID = GameObject.Find ("UGUI/ShopPage/Window/Inventory").GetComponent<InventoryData>();
		SM = GameObject.Find("UGUI/ShopPage").GetComponent<ShopMall>();
		merchandizeText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/confirmItemName").GetComponent<Text>();
		sellAmountText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/Sell/Price").GetComponent<Text>();
		confirmText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/ConfirmBuying").GetComponent<Text>();
		merchandizeImage = GameObject.Find ("UGUI/ShopPage/Window/ConfirmWindow/ItemFrame/Item").GetComponent<Image> ();
		sellImage = GameObject.Find ("UGUI/ShopPage/Window/ConfirmWindow/Sell/Currency").GetComponent<Image> ();
		CI = GameObject.Find ("UGUI/TopUI").GetComponent<ConsumableInfo> ();
        // Parks the drag item at a fixed position; the same position is restored after each
        // release and after each sale.
        DragItem_S.transform.position = new Vector3 (100f, 100f, 100f);
    }

	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButton(0))
        {
            if (selfCollider.OverlapPoint(DragItem_S.transform.position))
            {
                // Reddish tint while the drag item is over this target; any other frame with the
                // button held resets the image to white.
                GetComponent<Image>().color = new Vector4(1f, 0.5f, 0.5f, 1f);
            }
            else
            {
                GetComponent<Image>().color = Vector4.one;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (selfCollider.OverlapPoint(DragItem_S.transform.position))
            {
				SM.GetConfirmWindow().enablePopout(this.gameObject.name);
				SM.GetBuyButton(0).SetActive(false);
				SM.GetBuyButton(1).SetActive(true);
				merchandizeText.text = Lng_Control.Lng_translation(Del.ItemDataLists[Del.itemSlots[DragItem_S.item_no]].itemName);
				sellAmountText.text = Del.ItemDataLists[Del.itemSlots[DragItem_S.item_no]].sellAmount.ToString ();
				confirmText.text = Lng_Control.Lng_translation("確定出售？");
				merchandizeImage.overrideSprite = SM.GetMerchandizeIcons(Del.itemSlots[DragItem_S.item_no]);
				sellImage.overrideSprite = SM.GetCurrencyIcon(Del.ItemDataLists[Del.itemSlots[DragItem_S.item_no]].sellCurrency);

			}

			DragItem_S.transform.position = new Vector3(100f, 100f, 100f);
            GetComponent<Image>().color = Vector4.one;
        }
	}

	public void Sell()
	{
		print("***SELL ITEM***");
		// A sellCurrency of 0 deposits gold and 1 deposits crystal; -1 or any other value deposits
		// nothing, yet the sound still plays and the slot is still cleared below.
		int sCurrency = Del.ItemDataLists [Del.itemSlots [DragItem_S.item_no]].sellCurrency;

		if (sCurrency == 0) {
			Base64.depositGold (Del.ItemDataLists [Del.itemSlots [DragItem_S.item_no]].sellAmount);
		} else if (sCurrency == 1) {
			Base64.depositCrystal (Del.ItemDataLists [Del.itemSlots [DragItem_S.item_no]].sellAmount);
		} else if (sCurrency == -1) {
			print("nothing happened");
		}

		GameObject.Find("AudioSource").GetComponent<AudioManager>().SEPlayOneShot((int)SoundLib.sound.Gold);
		// The value -1 marks the slot empty in the slot data, and clearSlot clears the matching
		// inventory slot.
		Del.itemSlots[DragItem_S.item_no] = -1;
		ID.GetSIS(DragItem_S.item_no).clearSlot();
		DragItem_S.transform.position = new Vector3(100f, 100f, 100f);
		SM.GetConfirmWindow().closePopout(this.gameObject.name);
		CI.refreshCurrencies ();
	}
}
