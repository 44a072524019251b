/*
 * Runs the shop page: it binds the merchandise grid and the confirm window, prices items, and
 * carries out purchases paid in gold, crystal or Google Play in-app billing. Awake collects scene
 * references and deactivates the 30 grid slots. Start then fills the grid from Del.ItemDataLists
 * through loadTable and draws the inventory. Pressing a slot calls popoutConfirmWindow, which
 * records the chosen index in merchandize, and buy then acts on that index. Owned items live in
 * Del.itemSlots as merchandise indexes, with negative values meaning empty, and the inventory
 * icons drawn here mirror that array.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopMall : MonoBehaviour {
    private PopoutScale confirmWindow;
    private tableSlide TS; 
    private InventoryData ID;
    private Deliverer Del;
    private Image merchandizeImage;
    private Text merchandizeText; 
    private Text costAmountText;
    private Text confirmText; 
    private Image costImage;
    private GameObject buyBtn;
    private GameObject sellBtn;

    public CoinDisplay CDS;
    public LngControl Lng_Control;
    private ConsumableInfo CI;
    private MessageDisplay MD; 
    private AudioManager AM;
    private const int ORIGINAL_PRICE_COEFFICIENT = 1;
    private const int MYSTERIOUS_PRICE_RATIO = 3;
    /// <summary>
    /// Multiplies gold prices. loadTable sets it to 1 in scene 1 and to 3 in scene 3; e.g. a
    /// costAmount of 100 shows and costs 300 in scene 3.
    /// </summary>
    private int PriceCoefficient = ORIGINAL_PRICE_COEFFICIENT;
    private const string key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

    /// <summary>
    /// Index of the item open in the confirm window; it stays -1 until popoutConfirmWindow sets it,
    /// and buy reads it.
    /// </summary>
    int merchandize = -1;
    Sprite[] merchandizeIcons;
    Sprite[] currencies;
    Text[] itemNames;
    Text[] itemPrices;
    Image[] itemIcons;
    Image[] currencyIcons;
    GameObject[] itemSlots;

    void Awake () {
        ID = GameObject.Find("UGUI/ShopPage/Window/Inventory").GetComponent<InventoryData>();
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();

        merchandizeIcons = Resources.LoadAll<Sprite>("merchandize");
        currencies = Resources.LoadAll<Sprite>("currencies");
        confirmWindow = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow").GetComponent<PopoutScale>();
        merchandizeText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/confirmItemName").GetComponent<Text>();
        costAmountText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/Buy/Price").GetComponent<Text>();
        confirmText = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/ConfirmBuying").GetComponent<Text>();
        merchandizeImage = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/ItemFrame/Item").GetComponent<Image>();
        costImage = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/Buy/Currency").GetComponent<Image>();
        buyBtn = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/Buy");
        sellBtn = GameObject.Find("UGUI/ShopPage/Window/ConfirmWindow/Sell");
        TS = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize").GetComponent<tableSlide>();
        CI = GameObject.Find("UGUI/TopUI").GetComponent<ConsumableInfo>();
        MD = GameObject.Find("UGUI/Message").GetComponent<MessageDisplay>();
        AM = GameObject.Find("AudioSource").GetComponent<AudioManager>();

        // The grid is 5 pages of 6 slots, stored flat at page * 6 + slot; e.g. page 3, slot 4 is
        // index 22.
        itemNames = new Text[30];
        itemPrices = new Text[30];
        itemIcons = new Image[30];
        currencyIcons = new Image[30];
        itemSlots = new GameObject[30];

        for (int i = 0; i < 5; i++) {
            for (int j = 0; j < 6; j++) {
                string s = i.ToString();
                string ss = j.ToString();
                itemNames[i * 6 + j] = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page" + s + "/M" + ss + "/ItemName").GetComponent<Text>();
                itemPrices[i * 6 + j] = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page" + s + "/M" + ss + "/Buy/Price").GetComponent<Text>();
                itemIcons[i * 6 + j] = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page" + s + "/M" + ss + "/ItemImage").GetComponent<Image>();
                currencyIcons[i * 6 + j] = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page" + s + "/M" + ss + "/Buy/Currency").GetComponent<Image>();
                itemSlots[i * 6 + j] = GameObject.Find("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page" + s + "/M" + ss);
                // Every slot starts hidden, so only the slots that loadItem later fills become
                // visible.
                itemSlots[i * 6 + j].SetActive(false);
            }
        }
    }   

	void Start () {
        GoogleIAB.init(key);
        loadTable();
        // Zero scale keeps the confirm window invisible until it is popped out.
        confirmWindow.gameObject.transform.localScale = Vector3.zero;
        refreshInventory();
    }

	void Update () {
        
    }

    /// <summary>
    /// Redraws the inventory icons from Del.itemSlots: a non-negative entry is a merchandise index
    /// whose icon is shown, and anything else clears the icon. FindEmptySlotAndPutIn treats a null
    /// overrideSprite as a free slot, so this keeps that test in step with the data.
    /// </summary>
    public void refreshInventory() {
		for (int i = 0; i < ID.maxSlots; i++) {
			if (Del.itemSlots [i] >= 0) {
				ID.getChildItems (i).enabled = true;
				int merchandiseId = Del.itemSlots [i];
				ID.getChildItems (i).overrideSprite = merchandizeIcons[merchandiseId];
			} else {
				ID.getChildItems (i).enabled = false;
				ID.getChildItems (i).overrideSprite = null;
			}
		}
	}

    /// <summary>
    /// Resets each slot background to the empty sprite after a capacity purchase and lets the
    /// inventory reposition its add button. It then stores the new maxSlots encrypted under
    /// MAXSLOTS, which loadTable reads to decide whether to offer the expansion item.
    /// </summary>
    public void refreshInventorySlotAfterBuying() {
        for (int i = 0; i < ID.maxSlots; i++) {           
            ID.getSlots(i).overrideSprite = ID.emptySlot;
        }
        ID.refreshAddBtnPos();
        Base64.saveEncrypted("MAXSLOTS", ID.maxSlots, 5, 7);
    }

    #region getter setter
    /// <summary>
    /// Index 0 returns the buy button and 1 the sell button; any other index throws
    /// IndexOutOfRangeException.
    /// </summary>
    public GameObject GetBuyButton(int index) {
        return new GameObject[] { buyBtn, sellBtn }[index];
	}

    public PopoutScale GetConfirmWindow() {
        return confirmWindow;
    }

    public Sprite GetCurrencyIcon(int index) {
        return currencies[index];
    }

    public Sprite GetMerchandizeIcons(int index) {
        return merchandizeIcons[index];
    }
    #endregion 

    /// <summary>
    /// Opens the confirm window for the chosen merchandise index and stops the pages from sliding
    /// while it is open.
    /// </summary>
    public void popoutConfirmWindow(int _merchandize) {
        print("merchandize:" + _merchandize);

        AM.SEPlayOneShot(88);

        confirmWindow.enablePopout(this.gameObject.name);
        TS.setEnableSlide(false, this.gameObject.name);
        merchandize = _merchandize;
        merchandizeText.text = Lng_Control.Lng_translation(Del.ItemDataLists[merchandize].itemName);
        // Indexes 0–5 are gold items, so only their price is scaled by PriceCoefficient, matching
        // the amount buy charges for them.
        if (_merchandize <= 5) {
            costAmountText.text = (Del.ItemDataLists[merchandize].costAmount * PriceCoefficient).ToString();    
        } else {
            costAmountText.text = Del.ItemDataLists[merchandize].costAmount.ToString();    
        }    
        confirmText.text =  Lng_Control.Lng_translation("確定購買?");
        // The same window serves selling; here the buy button is shown and the sell button hidden.
        buyBtn.SetActive(true);
        sellBtn.SetActive(false);
        merchandizeImage.overrideSprite = merchandizeIcons[merchandize];
		costImage.overrideSprite = currencies [Del.ItemDataLists [merchandize].costCurrency];
    }

    /// <summary>
    /// Charges for and delivers the item recorded in merchandize, dispatching on index ranges.
    /// Indexes 0–8 go into the inventory (6–8 paid in crystal, the rest in gold scaled by
    /// PriceCoefficient), 9–13 trade crystal for funcValue gold, 14 adds an inventory slot, and
    /// 16–21 start an in-app purchase. The Base64 consume calls return -1 when payment succeeds and
    /// -2 when the balance is too low.
    /// </summary>
    public void buy() {
        //gold

        int det;
        if (merchandize <= 8) {
            if (merchandize >= 6 && merchandize <= 8) {
                //consume crystal
                det = Base64.consumeCrystal((int)Del.ItemDataLists[merchandize].costAmount);

            } else {
                //consume gold
                det = Base64.consumeGold((int)Del.ItemDataLists[merchandize].costAmount * PriceCoefficient);
                // CDS.currentValue is lowered as soon as the charge is attempted, before det is
                // known, so the failure branches below add the same amount back.
                if (CDS != null)
                {
                    CDS.currentValue -= (int)Del.ItemDataLists[merchandize].costAmount * PriceCoefficient;
                }
            }
            if (det == -2) {
                print("not enough gold/crystal to buy");
				MD.DisplayMsg(Lng_Control.Lng_translation("餘額不足"), 1.5f, 0.15f);
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
                if (CDS != null && merchandize < 6)
                {
                    //Fix gold still consume bug
                    CDS.currentValue += (int)Del.ItemDataLists[merchandize].costAmount * PriceCoefficient;
                }
            } else if (det == -1) {
                //Can buy
                print("merchandize:" + merchandize + " successfully buy");
                AnalyticsConrtorl.Report_Purchase_Analytics(merchandize, (int)Del.ItemDataLists[merchandize].costAmount * PriceCoefficient);
                // When no free slot is found, the payment is returned in the same currency and
                // amount it was taken in.
                if (!FindEmptySlotAndPutIn(merchandize)) {
                    AM.SEPlayOneShot((int)SoundLib.sound.Deny);
                    MD.DisplayMsg(Lng_Control.Lng_translation("物品格已滿"), 1.5f, 0.15f);

                    // refund
                    if (merchandize >= 6 && merchandize <= 8) 
                    {
                        Base64.depositCrystal((int)Del.ItemDataLists[merchandize].costAmount);
                    } else {
                        Base64.depositGold((int) Del.ItemDataLists[merchandize].costAmount * PriceCoefficient);
                        if (CDS != null)
                        {
                            //Fix gold still consume bug
                            CDS.currentValue += (int)Del.ItemDataLists[merchandize].costAmount * PriceCoefficient;
                        }
                    }
                } else {
                    // make a sound
                    if (merchandize < 7) AM.SEPlayOneShot(86);
                    else AM.SEPlayOneShot(84);
                }

                // The inventory is saved whether or not the item found a slot, and the currency
                // display is redrawn.
                Base64.saveAllItems(Del.itemSlots);
                CI.refreshCurrencies();
            } else {
                Debug.LogError("IT CAN'T BE. SOMETHING WRONG WITH ShopMall.buy()");
            }
        } else if (merchandize >= 9 && merchandize <= 13)
        {
            // Example: with costAmount 10 and funcValue 500, 10 crystal becomes 500 gold.
            det = Base64.consumeCrystal((int)Del.ItemDataLists[merchandize].costAmount);
			if (det == -2) {
                MD.DisplayMsg(Lng_Control.Lng_translation("餘額不足"), 1.5f, 0.15f);
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
            } else if (det == -1) {
                AnalyticsConrtorl.Report_Purchase_Analytics(merchandize, (int)Del.ItemDataLists[merchandize].costAmount);

                Base64.depositGold((int) Del.ItemDataLists[merchandize].funcValue);
                CI.refreshCurrencies();
                AM.SEPlayOneShot((int)SoundLib.sound.Gold);
            } else {
                Debug.LogError("IT CAN'T BE. SOMETHING WRONG WITH ShopMall.buy()");
            }
        } else if (merchandize == 14) {
            // Expansion is offered only while maxSlots is under 10; past that the purchase is
            // refused without charging.
            if (ID.maxSlots < 10) {
                det = Base64.consumeCrystal((int)Del.ItemDataLists[merchandize].costAmount);
                if (det == -2) {
                    MD.DisplayMsg(Lng_Control.Lng_translation("餘額不足"), 1.5f, 0.15f);
                    AM.SEPlayOneShot((int)SoundLib.sound.Deny);
                } else if (det == -1) {
                    AnalyticsConrtorl.Report_Purchase_Analytics(merchandize, (int)Del.ItemDataLists[merchandize].costAmount);
                    ID.maxSlots++;

                    refreshInventorySlotAfterBuying();
                    CI.refreshCurrencies();
                    AM.SEPlayOneShot(92);
                } else {
                    Debug.LogError("IT CAN'T BE. det = " + det + ". SOMETHING WRONG WITH ShopMall.buy()");
                }
            } else {
                MD.DisplayMsg(Lng_Control.Lng_translation("擴充已達上限"), 1.5f, 0.15f);
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
            }
        } else if (merchandize >= 16 && merchandize <= 21) {
            // The six SKUs map in order to indexes 16–21, so merchandize - 16 picks one; e.g. 18
            // selects brave90.
            string[] sku = new string[] { "brave30", "brave60", "brave90",
                                            "brave150", "brave300", "brave450" };
            print("sku[merchandize - 16]:" + sku[merchandize - 16]);
            // The chosen index is stored encrypted under BRAVE before the billing calls, and no
            // currency is granted in this method.
            Base64.saveEncrypted("BRAVE", merchandize, 16, 21);
            GoogleIAB.consumeProduct(sku[merchandize - 16]);
            GoogleIAB.purchaseProduct(sku[merchandize - 16]);
        } else if (merchandize != 15) {
            Debug.LogError("error case");
        }

        // This runs after every branch, including refused purchases, and the confirm window is
        // then closed.
        StartCoroutine(DBIO.dbAcc());
        confirmWindow.closePopout(this.gameObject.name);
    }

    #region private function
    /// <summary>
    /// Chooses the price coefficient from the loaded scene and places items into grid positions.
    /// Scene indexes other than 1 and 3 keep the current coefficient.
    /// </summary>
    void loadTable() {
        if (Application.loadedLevel == 1) {
            PriceCoefficient = ORIGINAL_PRICE_COEFFICIENT;
        } else if (Application.loadedLevel == 3) {
            PriceCoefficient = MYSTERIOUS_PRICE_RATIO;
        }
        loadItem(0, 0, 0);
        loadItem(0, 1, 1);
        loadItem(0, 2, 2);
        loadItem(0, 3, 3);

        loadItem(1, 0, 4);
        loadItem(1, 1, 5);
        loadItem(1, 2, 6);

		loadItem (2, 0, 7);
		loadItem (2, 1, 8);

        //Inventory Capacity hiding
        if (Base64.loadDecrypted("MAXSLOTS", 5, 7) < 10) {
			// Listed only while the saved slot count is below 10, matching the limit buy enforces.
			loadItem (2, 2, 14);
		}

		loadItem (3, 0, 9);
		loadItem (3, 1, 10);
		loadItem (3, 2, 11);
		loadItem (3, 3, 12);
		loadItem (3, 4, 13);

        // In-app purchase items are listed only at the original coefficient, so page 4 stays empty
        // in scene 3.
        if (PriceCoefficient == ORIGINAL_PRICE_COEFFICIENT) {
            loadItem(4, 0, 16);
            loadItem(4, 1, 17);
            loadItem(4, 2, 18);
            loadItem(4, 3, 19);
            loadItem(4, 4, 20);
            loadItem(4, 5, 21);
        }
    }   

    /// <summary>
    /// Shows one grid slot and binds it to the item at classIndex. The slot's button opens the
    /// confirm window for that index, and MerchandizeDes on the ItemSlot child gets the same
    /// number. Because loadTable runs once from Start, each button gets a single listener.
    /// </summary>
    void loadItem(int i, int j, int classIndex) { // i = page(0~4), j = slot(0~5),
        itemSlots[i * 6 + j].SetActive(true);
        itemSlots[i * 6 + j].GetComponentInChildren<Button>().onClick.AddListener(() => popoutConfirmWindow(classIndex));
        this.getChildGameObject(itemSlots[i * 6 + j], "ItemSlot").GetComponent<MerchandizeDes>().merchandizeNo = classIndex;
        itemNames[i * 6 + j].text = Del.ItemDataLists[classIndex].itemName;
        // Currency 0 prices are scaled by PriceCoefficient, currency 1 prices are shown as stored,
        // and any other currency is scaled and shown with a leading space.
        if (Del.ItemDataLists[classIndex].costCurrency == 0) {  
            itemPrices[i * 6 + j].text = ((Del.ItemDataLists[classIndex].costAmount * PriceCoefficient)).ToString();
        } else if (Del.ItemDataLists[classIndex].costCurrency == 1) {
            itemPrices[i * 6 + j].text = Del.ItemDataLists[classIndex].costAmount.ToString();
        } else {
            itemPrices[i * 6 + j].text = " " + (Del.ItemDataLists[classIndex].costAmount * PriceCoefficient);
        }
        itemIcons[i * 6 + j].overrideSprite = merchandizeIcons[classIndex];
        currencyIcons[i * 6 + j].overrideSprite = currencies[Del.ItemDataLists[classIndex].costCurrency];
    }

    /// <summary>
    /// Searches the object and its active descendants in hierarchy order and returns the first one
    /// whose name matches. When none matches it returns null, and the caller's GetComponent then
    /// throws.
    /// </summary>
    GameObject getChildGameObject(GameObject fromGameObject, string withName) 
    {
        Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform t in ts) 
            if (t.gameObject.name == withName) return t.gameObject;
        return null;
    }

    /// <summary>
    /// Puts the item into the lowest slot below maxSlots whose icon is empty, updating both the
    /// icon and Del.itemSlots. It returns false when all those slots are occupied, and buy then
    /// refunds.
    /// </summary>
    bool FindEmptySlotAndPutIn(int index) 
    {
        bool findEmptySlot = false;
        for (int i = 0; i < ID.maxSlots; i++) {
            if (ID.getChildItems(i).overrideSprite == null) {
                print("put in " + i + " position");
                ID.getChildItems(i).enabled = true;
                ID.getChildItems(i).overrideSprite = merchandizeIcons[index];
                Del.itemSlots[i] = index;
                findEmptySlot = true;
                break;
            } else {
                print("overrideSprite non null. Try to search for next slot.");
            }        
        }
        return findEmptySlot;
    }
    #endregion	

    /// <summary>
    /// Writes Del.itemSlots to storage through the same call that buy uses after inventory
    /// purchases.
    /// </summary>
    public void saveItemsOnClose()
    {
        Base64.saveAllItems(Del.itemSlots);
    }
}
