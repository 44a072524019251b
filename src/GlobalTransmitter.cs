/*
 * Loads item definitions from an XML asset into a fixed array, shares that array with the scene's
 * Deliverer, and hides the loading mask and the three UI pages at startup. Awake must run before
 * Start: it parses the items and looks up the scene objects that Start and the reveal methods then
 * use. Start caps the saved highest-level record at 400 and shows it on the billboard. The class
 * also keeps three shared on/off flags for building entry, button clicks and the marquee, which
 * other objects set and read. It can shuffle the marquee messages, and when the app quits it runs
 * a database coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;

public class GlobalTransmitter : MonoBehaviour
{
    public bool delete_all_key = false;//刪除本地端的所有key
    public LngControl Lng_Control;
    public TextAsset ItemData_xmldata;
    private Deliverer Del;
    private Image wholeMask;
    private Transform BlackSmithScale;
    private Transform ShopScale;
    private Transform CharScale;

    private Text InfiniteTowerBoardText;

    public GameObject prime31buy;
    /// <summary>
    /// readItemXML fills this array in row order. It has 22 slots, so the XML table must have at
    /// most 22 rows. Awake hands this same array reference to Deliverer, so both see the same
    /// entries.
    /// </summary>
    public ItemData[] ItemDataLists = new ItemData[22];

    private bool enableBuildingEntering = true;
    private bool enableButtonClicking = true;
    private bool enableMarquee = true;
    /// <summary>
    /// sortBroadcastingMsgs reorders this array in place. getBroadcastingMsgs returns the array
    /// itself, so callers see the new order.
    /// </summary>
    private string[] broadcastingMsgs = new[] { "[系統]商城禮包大特價！全部50%OFF要買要快",
                                                "[廣播]斬卍凱蒂貓卍佛: 尬廣就是要跟上啊不然要幹嘛",
                                                "[系統]掉落加成雙倍活動開始囉，詳情請洽阿敏媽媽",
                                                "[廣播]肥宅: 請問有人看到我妹妹梓喵嗎?",
                                                "[廣播]★↖Allen↘☆: 偶豪帥ㄛ",
                                                "[酒館老闆娘米娜]: 少年a來坐一下~",
                                                "[廣播]富奸♥義薄: 再給我催稿我就要哭惹喔",
                                                "[怪物商會]: 賣+3水晶墜飾保證真品",
		                                        "[喂銹影城]強檔鉅獻 走私鋼鎖的人 現正熱映中",
                                                "[廣播]:還有人要點午餐嗎??",
                                                "[廣播]師姐: 先別管這個了你有聽過喵蟬蠕萊宗嗎"};
    // Use this for initialization
    void Awake()
    {
        if (delete_all_key)
        {
            PlayerPrefs.DeleteAll();
        }

        // Parsing has to happen before the array is handed to Deliverer so that it receives filled
        // entries.
        readItemXML();
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
        Del.ItemDataLists = ItemDataLists;
        // Each Find expects an object at that path in the scene. If one is missing, the
        // GetComponent or transform access on the result throws.
        wholeMask = GameObject.Find("UGUI/LoadSceneMask").GetComponent<Image>();
        BlackSmithScale = GameObject.Find("UGUI/Blacksmith").transform;
        ShopScale = GameObject.Find("UGUI/ShopPage").transform;
        CharScale = GameObject.Find("UGUI/CharPage").transform;

        InfiniteTowerBoardText = GameObject.Find("Canvas/Billboard/Text").GetComponent<Text>();
    }

    // Use this for initialization
    void Start()
    {
        RevealMask();

        int tmp = Base64.loadDecrypted("HIGHESTLEVEL", 12, 14);
        // Caps the record at 400 and writes the capped value back. For example, a stored 523
        // becomes 400 both in the save and on the billboard text.
        tmp = tmp > 400 ? 400 : tmp;
        Base64.saveEncrypted("HIGHESTLEVEL", tmp, 12, 14);
        InfiniteTowerBoardText.text = Lng_Control.Lng_translation("最高掃蕩紀錄") + "\n" + tmp + Lng_Control.Lng_translation("層");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void test()
    {
        PlayerPrefs.SetInt("SCENE", 1);
        Application.LoadLevel(4);
    }

    private IEnumerator WaitAndRevealMask(float waitTime)
    {
        print("****REVEAL 2*****");
        yield return new WaitForSeconds(waitTime);
        wholeMask.enabled = false;
        BlackSmithScale.localScale = Vector3.zero;
        CharScale.localScale = Vector3.zero;
        ShopScale.localScale = Vector3.zero;
        print("****REVEAL 3*****");
    }

    /// <summary>
    /// Hides the loading mask and shrinks the three pages to zero scale so they start out
    /// invisible. WaitAndRevealMask does the same thing after a delay.
    /// </summary>
    private void RevealMask()
    {

            wholeMask.enabled = false;
            BlackSmithScale.localScale = Vector3.zero;
            CharScale.localScale = Vector3.zero;
            ShopScale.localScale = Vector3.zero;
        
    }

    public string[] getBroadcastingMsgs()
    {
        return broadcastingMsgs;
    }

    /// <summary>
    /// Visits each index once and swaps it with a random index from the whole array. The integer
    /// form of Random.Range excludes its upper bound, so toIndex stays within 0..Length-1.
    /// </summary>
    public void sortBroadcastingMsgs()
    {
        int toIndex = 0;
        string tmpStr = string.Empty;
        for (int i = 0; i < broadcastingMsgs.Length; i++)
        {
            toIndex = UnityEngine.Random.Range(0, broadcastingMsgs.Length);
            if (i != toIndex)
            {
                tmpStr = broadcastingMsgs[i];
                broadcastingMsgs[i] = broadcastingMsgs[toIndex];
                broadcastingMsgs[toIndex] = tmpStr;
            }
        }
    }

    public void setEnableBuildingEntering(bool b, string caller)
    {
        // The caller string is used only in this log line.
        print(caller + " set enableBuildingEntering to " + b);
        enableBuildingEntering = b;
    }

    public bool getEnableBuildingEntering()
    {
        return enableBuildingEntering;
    }

    public void setEnableButtonClicking(bool b, string caller)
    {
        print(caller + " set enableButtonClicking to " + b);
        enableButtonClicking = b;
    }

    public bool getEnableButtonClicking()
    {
        return enableButtonClicking;
    }

    public void setEnableMarquee(bool b, string caller)
    {
        print(caller + " set enableMarquee to " + b);
        enableMarquee = b;
    }

    public bool getEnableMarquee()
    {
        return enableMarquee;
    }

    /// <summary>
    /// Reads each row's attributes through indexed path strings. int.Parse and float.Parse throw on
    /// a missing or non-numeric attribute, which stops the load partway through.
    /// </summary>
    public void readItemXML()
    {
        XMLParser parser = new XMLParser();
        XMLNode rootnode = parser.Parse(ItemData_xmldata.text);

        XMLNodeList table = rootnode.GetNodeList("ROOT>0>table");
        for (int i = 0; i < table.Count; ++i)
        {
            string itemNo = rootnode.GetValue("ROOT>0>table>" + i + ">@itemNo");
            string itemName = rootnode.GetValue("ROOT>0>table>" + i + ">@itemName");
            string itemDes = rootnode.GetValue("ROOT>0>table>" + i + ">@itemDes");
            string costCurrency = rootnode.GetValue("ROOT>0>table>" + i + ">@costCurrency");
            string costAmount = rootnode.GetValue("ROOT>0>table>" + i + ">@costAmount");
            string sellCurrency = rootnode.GetValue("ROOT>0>table>" + i + ">@sellCurrency");
            string sellAmount = rootnode.GetValue("ROOT>0>table>" + i + ">@sellAmount");
            string consumable = rootnode.GetValue("ROOT>0>table>" + i + ">@consumable");
            string itemFunc = rootnode.GetValue("ROOT>0>table>" + i + ">@itemFunc");
            string funcValue = rootnode.GetValue("ROOT>0>table>" + i + ">@funcValue");

            ItemData tmpItemData = new ItemData();
            tmpItemData.itemNo = int.Parse(itemNo);
            tmpItemData.itemName = itemName;
            tmpItemData.itemDes = itemDes;
            tmpItemData.costCurrency = int.Parse(costCurrency);
            tmpItemData.costAmount = float.Parse(costAmount);
            tmpItemData.sellCurrency = int.Parse(sellCurrency);
            tmpItemData.sellAmount = int.Parse(sellAmount);
            tmpItemData.consumable = int.Parse(consumable);
            tmpItemData.itemFunc = int.Parse(itemFunc);
            tmpItemData.funcValue = int.Parse(funcValue);

            // Row i goes into slot i, so the array follows XML order and not itemNo.
            ItemDataLists[i] = tmpItemData;
        }
    }

    /// <summary>
    /// Unity runs this as a coroutine, so the second log line prints only after the DBIO.dbAcc
    /// coroutine finishes.
    /// </summary>
    IEnumerator OnApplicationQuit()
    {
        print("quitting app, saving data.");
        yield return StartCoroutine(DBIO.dbAcc());
        print("saving complete");
    }
}
