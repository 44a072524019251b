/*
 * Runs the blacksmith screen. It loads weapon and enchant tables from XML text assets, fills up to
 * 100 pre-built list slots from the saved stash, and lets the player equip, sell, sell all or
 * enchant. The equipped weapon lives in currentWep, separate from wepLists, and equipping swaps
 * the two. Selling and enchanting share one confirm popup: sellWep, sellAllWep and Enchant each
 * set wepIndex to a list position, -50 or -100, and confirmSell dispatches on that value. Changes
 * are written back through Base64 save calls and pushed to the server with DBIO coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System;
using LitJson;

public class BlacksmithSys : MonoBehaviour
{
    public LngControl Lng_Control;
    Sprite[] wepIcons;
    /// <summary>
    /// Pool of 100 pre-instantiated slot objects; the weapon at position i in wepLists is shown by
    /// wepSlots[i], so the stash can display at most 100 weapons.
    /// </summary>
    GameObject[] wepSlots = new GameObject[100];

    public GameObject PrefabSlot;
    public TextAsset xmldata;
    public TextAsset skillxmldata;

    Vector3 wep0Pos;
    /// <summary>
    /// Saved stash as Vector4 rows, as unpacked in loadWeps: x is the relative weapon number, y the
    /// level, z the attack and w the enchant skill index.
    /// </summary>
    Vector4[] weapons;
    /// <summary>
    /// Pending confirm action: a wepLists position for a single sale, -50 for selling everything,
    /// -100 for enchanting, and -1 when nothing is pending.
    /// </summary>
    int wepIndex = -1;

    /// <summary>
    /// Weapon table indexed by XML row order; a weapon's relative number indexes both this array
    /// and wepIcons.
    /// </summary>
    wepClass[] WC = new wepClass[31];
    /// <summary>
    /// Enchant skill table indexed by XML row order; a weapon's skill value indexes it directly.
    /// </summary>
    EnchantClass[] EC = new EnchantClass[21];

    AudioManager AM;
    ConsumableInfo CI;
    GameObject Existence;
    PopoutScale confirmWindow;
    Text sellPrice, hintText;

    Image curWepIcon;  Text curAtkText  , curWepName , curEnchant;
    ParticleSystem enchantEffect;
    Deliverer Del;
    Description Des;
    Text scroll;
    MessageDisplay MD;
    int scrollamount;

    public bool isLoadingDone = false;

    /// <summary>
    /// Equipped weapon; it is not held in wepLists, so stash sales never include it.
    /// </summary>
    [SerializeField] private WeaponInStash currentWep;
    public List<WeaponInStash> wepLists = new List<WeaponInStash>();

    void Awake()
    {
        wep0Pos     = GameObject.Find("UGUI/Blacksmith/Window/Mask/WepSlots/Wep0").transform.position;
        wepIcons    = Resources.LoadAll<Sprite>("weapon");
        Del         = GameObject.Find("Deliverer").GetComponent<Deliverer>();
        Des         = GameObject.Find("UGUI/Description/Window").GetComponent<Description>();
        scroll      = GameObject.Find("UGUI/Blacksmith/Window/Scroll/Text").GetComponent<Text>();
        MD          = GameObject.Find("UGUI/Message").GetComponent<MessageDisplay>();
        // Runs after Del is found because readXML hands the weapon table to it; both tables must
        // exist before Start indexes them with saved numbers.
        readXML();
        readSkillXML();
        // Builds all 100 slots up front, each 0.8 units below the previous one, starting at Wep0's
        // position, so slot 3 sits 2.4 units lower; the slots start hidden and blank until
        // loadWeps or refreshWepsViaList fills and activates them.
        for(int i=0; i<100; i++)
        {
            GameObject Inst  = Instantiate(PrefabSlot, Vector3.zero, Quaternion.identity) as GameObject;
            Inst.transform.SetParent(GameObject.Find("UGUI/Blacksmith/Window/Mask/WepSlots").transform);
            Inst.transform.localScale = Vector3.one;
            Inst.transform.position = new Vector3(wep0Pos.x, wep0Pos.y - 0.8f * i, wep0Pos.z);
            Inst.name = "Wep" + i;

            WepSlotInfo WSI = Inst.GetComponent<WepSlotInfo>();
            WSI.BSS = this.GetComponent<BlacksmithSys>();
            WSI.wepIndex = i;
            WSI.wepName.text = string.Empty;
            WSI.wepImage.overrideSprite = null;
            WSI.wepDes.text = string.Empty;
            WSI.wepAttr.text = string.Empty;
            wepSlots[i] = Inst;
            Inst.SetActive(false);
        }

        AM = GameObject.Find("AudioSource").GetComponent<AudioManager>();
        confirmWindow = GameObject.Find("UGUI/Blacksmith/ConfirmWindow/").GetComponent<PopoutScale>();
        sellPrice = GameObject.Find("UGUI/Blacksmith/ConfirmWindow/Confirm/Amount").GetComponent<Text>();
        hintText = GameObject.Find("UGUI/Blacksmith/ConfirmWindow/Hint").GetComponent<Text>();
        CI = GameObject.Find("UGUI/TopUI").GetComponent<ConsumableInfo>();

        curWepIcon = GameObject.Find("UGUI/Blacksmith/Window/CurWep/WepImage").GetComponent<Image>();
        curAtkText  = GameObject.Find("UGUI/Blacksmith/Window/CurWep/Atk").GetComponent<Text>();
        curWepName  = GameObject.Find("UGUI/Blacksmith/Window/CurWep/WepName").GetComponent<Text>();
        curEnchant = GameObject.Find("UGUI/Blacksmith/Window/CurWep/Enchant").GetComponent<Text>();
        enchantEffect = GameObject.Find("UGUI/Blacksmith/EnchantEffect").GetComponent<ParticleSystem>();
        Existence   = GameObject.Find("UGUI/Blacksmith/Window/UHAVENOWEP");
    }

    IEnumerator Start()
    {
        // Waits for the owned-weapon download to finish before loadWeps reads the stash.
        yield return StartCoroutine(DBIO.getOWepViaDb());
        loadWeps();
        // Only slots that hold a weapon get translated button labels here.
        for (int i = 0; i < wepLists.Count; i++)
        {
            wepSlots[i].GetComponent<WepSlotInfo>().equip.GetComponentInChildren<Text>().text = Lng_Control.Lng_translation("裝備");
            wepSlots[i].GetComponent<WepSlotInfo>().sell.GetComponentInChildren<Text>().text = Lng_Control.Lng_translation("販賣");
        }
        // Set before the current-weapon request, so it marks the stash as loaded, not the equipped
        // weapon.
        isLoadingDone = true;
        yield return StartCoroutine(setCurWep());
        refreshExistenceText();
        // The scroll count is read only after the scroll download completes.
        yield return StartCoroutine(DBIO.getScrollViaDb());
        scroll.text = Base64.loadDecrypted("SCROLL",6,27).ToString();
    }

    void Update() { }

    IEnumerator setCurWep()
    {
        // Requests the equipped weapon with a signed query. It fetches a server timestamp, hashes
        // the app id, user id and timestamp with MD5, and sends all three. Any malformed step logs
        // an error and leaves the stored current weapon unchanged.
        String uid = Base64.DecryptedToString("UID",8,4);
        WWW getTime = new WWW("http://games.example/timestamp/");
        yield return getTime;
        long epoch;
        if (!long.TryParse(getTime.text, out epoch))
        {
            Debug.LogError("Invalid timestamp received: " + getTime.text);
            yield break;
        }
        string sign = Base64.Md5Sum(Base64.AppID + uid + epoch);
        string url = "http://games.example/api/entolh/?MemberInfo-entolh-" + uid + "-" + epoch + "-" + sign + ".html";
        WWW w = new WWW(url);
        yield return w;
        JsonData json = w.text.StartsWith("{") ? JsonMapper.ToObject(w.text) : null;
        // CWeapon is one string whose fields are separated by the letter l; for example "5l2l40l3"
        // gives relative number 5, level 2, attack 40 and skill 3. A response that does not start
        // with '{' yields no fields.
        string[] wepFields = json != null && json.ContainsKey("CWeapon") ? json["CWeapon"].ToString().Split('l') : new string[0];
        int relNo, tmpLV, tmpAtk, tmpSkill;
        // Each index is checked against WC, wepIcons and EC because refreshCurWep later indexes
        // all three with these values.
        if (wepFields.Length < 4
            || !int.TryParse(wepFields[0], out relNo) || relNo < 0 || relNo >= WC.Length || WC[relNo] == null || relNo >= wepIcons.Length
            || !int.TryParse(wepFields[1], out tmpLV)
            || !int.TryParse(wepFields[2], out tmpAtk)
            || !int.TryParse(wepFields[3], out tmpSkill) || tmpSkill < 0 || tmpSkill >= EC.Length || EC[tmpSkill] == null)
        {
            Debug.LogError("Invalid CWeapon data received: " + w.text);
            yield break;
        }
        // Price is attack × 20, the same rule loadWeps uses, so attack 40 gives 800.
        WeaponInStash tmpWIS = new WeaponInStash( relNo,
                                                  WC[relNo].wepName,
                                                  tmpAtk * 20,
                                                  tmpAtk,
                                                  tmpSkill );
        tmpWIS.level = tmpLV;
        // Saved before refreshCurWep because that method reloads the weapon from storage instead
        // of using tmpWIS.
        Base64.SaveCurWep(tmpWIS);
        refreshCurWep("IEnumerator:setCurWep");
    }

    /// <summary>
    /// Rebuilds the equipped-weapon panel from the saved current weapon rather than from the field,
    /// so callers must save first. It then saves the same weapon back and starts the server upload.
    /// </summary>
    public void refreshCurWep(string caller)
    {
        Debug.Log(caller + " refreshes current weapon status");
        currentWep = Base64.GetCurWep();
        GameObject.Find("UGUI/Category").GetComponent<Category>().unlockWeapon(currentWep.relativeNo);

        curWepIcon.overrideSprite   = wepIcons[currentWep.relativeNo];
        curWepName.text = Lng_Control.Lng_translation(currentWep.name);
        curAtkText.text = Lng_Control.Lng_translation("傷害") + ": " + currentWep.atk.ToString();
        curEnchant.text = Lng_Control.Lng_translation(EC[currentWep.skill].skillName);
        scroll.text = Base64.loadDecrypted("SCROLL", 6, 27).ToString();
        Base64.SaveCurWep(currentWep);
        StartCoroutine(DBIO.dbCurWep());
    }

    /// <summary>
    /// Delayed overload used after enchanting, so the panel text changes waitTime seconds after the
    /// effect starts.
    /// </summary>
    IEnumerator refreshCurWep(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        refreshCurWep("IEnumerator:refreshCurWep");
    }

    /// <summary>
    /// Each table row fills WC at its row index, not at its wepNo; int.Parse throws if wepNo or
    /// wepType is not a whole number.
    /// </summary>
    void readXML()
    {
        XMLParser parser = new XMLParser();
        XMLNode rootNode = parser.Parse(xmldata.text);
        XMLNodeList tables = rootNode.GetNodeList("ROOT>0>table");

        for (int i = 0; i < tables.Count; i++)
        {
            String wepNo    = rootNode.GetValue("ROOT>0>table>" + i + ">@wepNo");
            String wepName  = rootNode.GetValue("ROOT>0>table>" + i + ">@wepName");
            String wepDes   = rootNode.GetValue("ROOT>0>table>" + i + ">@wepDes");
            String wepType  = rootNode.GetValue("ROOT>0>table>" + i + ">@wepType");

            wepClass TableEntry = new wepClass();
            TableEntry.wepNo = int.Parse(wepNo);
            TableEntry.wepName = wepName;
            TableEntry.wepDes = wepDes;
            TableEntry.wepType = int.Parse(wepType);

            WC[i] = TableEntry;

        }
        // Deliverer gets the same array reference, so both objects read one table.
        Del.WC = this.WC;
    }

    /// <summary>
    /// Uses the same row-index scheme as readXML; every numeric attribute goes through int.Parse,
    /// so a missing or non-numeric value throws and stops the load.
    /// </summary>
    void readSkillXML()
    {
        XMLParser parser = new XMLParser();
        XMLNode rootNode = parser.Parse(skillxmldata.text);
        XMLNodeList tables = rootNode.GetNodeList("ROOT>0>table");

        for (int i = 0; i < tables.Count; i++)
        {
            String skillNo    = rootNode.GetValue("ROOT>0>table>" + i + ">@skillNo");
            String skillType  = rootNode.GetValue("ROOT>0>table>" + i + ">@skillType");
            String skillLV    = rootNode.GetValue("ROOT>0>table>" + i + ">@skillLV");
            String AcPo          = rootNode.GetValue("ROOT>0>table>" + i + ">@AcPo");
            String skillName  = rootNode.GetValue("ROOT>0>table>" + i + ">@skillName");
            String calcWay    = rootNode.GetValue("ROOT>0>table>" + i + ">@calcWay");
            String effect        = rootNode.GetValue("ROOT>0>table>" + i + ">@effect");
            String value     = rootNode.GetValue("ROOT>0>table>" + i + ">@value");
            String duration  = rootNode.GetValue("ROOT>0>table>" + i + ">@duration");
            String weight     = rootNode.GetValue("ROOT>0>table>" + i + ">@weight");

            EnchantClass TableEntry = new EnchantClass();
            TableEntry.skillNo = int.Parse(skillNo);
            TableEntry.skillType = int.Parse(skillType);
            TableEntry.skillLV = int.Parse(skillLV);
            TableEntry.AcPo = int.Parse(AcPo);
            TableEntry.skillName = skillName;
            TableEntry.calcWay = int.Parse(calcWay);
            TableEntry.effect = int.Parse(effect);
            TableEntry.value = int.Parse(value);
            TableEntry.duration = int.Parse(duration);
            TableEntry.weight = int.Parse(weight); 

            EC[i] = TableEntry;
        }
    }

    public void reloadWeps()
    {
        // The count is captured first because the list shrinks with each removal from the front.
        int loop = wepLists.Count;
        for (int i = 0; i < loop; i++)
        {
            wepLists.RemoveAt(0);
        }
        loadWeps();
    }

    /// <summary>
    /// Appends one WeaponInStash per saved row, up to 100, and fills and shows the matching slot;
    /// with an empty save it only logs. It does not clear the list first, so the list must already
    /// be empty, as Start and reloadWeps arrange.
    /// </summary>
    void loadWeps()
    {
        if (Base64.GetWeapon().Length > 0)
        {
            weapons = Base64.GetWeapon();
            for (int i = 0; i < weapons.Length && i < 100; i++)
            {
                // The Vector4 components are floats cast to int, so saved values are truncated.
                int relativeIndex = (int)weapons[i].x, LV = (int)weapons[i].y, ATK = (int)weapons[i].z, SK = (int)weapons[i].w;
                WeaponInStash tmpWIS = new WeaponInStash();
                tmpWIS.name = WC[relativeIndex].wepName;
                // Sell price is attack × 20, so attack 35 gives 700.
                tmpWIS.price = ATK * 20;
                tmpWIS.atk = ATK;
                tmpWIS.level = LV;
                tmpWIS.relativeNo = relativeIndex;
                tmpWIS.skill = SK;

                wepLists.Add(tmpWIS);
                GameObject.Find("UGUI/Category").GetComponent<Category>().unlockWeapon(relativeIndex);
                wepSlots[i].SetActive(true);
                wepSlots[i].GetComponent<WepSlotInfo>().wepName.text = Lng_Control.Lng_translation(WC[relativeIndex].wepName);
                wepSlots[i].GetComponent<WepSlotInfo>().wepImage.overrideSprite = wepIcons[relativeIndex];
                wepSlots[i].GetComponent<WepSlotInfo>().wepDes.text = Lng_Control.Lng_translation("攻擊力") + ":" + wepLists[i].atk.ToString("f0");
                wepSlots[i].GetComponent<WepSlotInfo>().wepAttr.text = Lng_Control.Lng_translation(EC[wepLists[i].skill].skillName);
                wepSlots[i].GetComponent<WepSlotInfo>().wepIndex = i;
            }
        }
        else
        {
            print("No weapons in stash. End loading.");
        }
    }

    /// <summary>
    /// Re-syncs the slots after the list changes. The first Count slots show the weapons in list
    /// order and get their wepIndex renumbered, so each slot's buttons target its current list
    /// position. Every slot from Count to 99 is hidden.
    /// </summary>
    void refreshWepsViaList() //wepList ==> wepSlots
    {
        int i = 0;
        for (; i < wepLists.Count; i++)
        {
            wepSlots[i].SetActive(true);
            wepSlots[i].GetComponent<WepSlotInfo>().wepName.text = Lng_Control.Lng_translation(wepLists[i].name);
            wepSlots[i].GetComponent<WepSlotInfo>().wepImage.overrideSprite = wepIcons[wepLists[i].relativeNo];
            wepSlots[i].GetComponent<WepSlotInfo>().wepDes.text = Lng_Control.Lng_translation("攻擊力") + ":" + wepLists[i].atk.ToString("f0");
            wepSlots[i].GetComponent<WepSlotInfo>().wepAttr.text = Lng_Control.Lng_translation(EC[wepLists[i].skill].skillName);
            wepSlots[i].GetComponent<WepSlotInfo>().wepIndex = i;
        }
        i = wepLists.Count;
        for (; i < 100; i++)
        {
            wepSlots[i].SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the chosen stash weapon with the equipped one, so the previously equipped weapon takes
    /// the chosen slot's list position. Analytics is reported before the swap, while the old and
    /// new weapons are still in place.
    /// </summary>
    public void equipWep(int _wepIndex)
    {
        AM.SEPlayOneShot(91);
        AnalyticsConrtorl.Report_EquipWep_Analytics(currentWep, wepLists[_wepIndex]);
        WeaponInStash tmpWIS = currentWep;
        currentWep = wepLists[_wepIndex];
        wepLists[_wepIndex] = tmpWIS;
        // Must be saved before refreshCurWep, which reloads currentWep from storage.
        Base64.SaveCurWep(currentWep);
        refreshCurWep(this.gameObject.name + ".equipWep(" + _wepIndex + ")");
        refreshWepsViaList();
        GameObject.Find("Deliverer").GetComponent<Deliverer>().refreshAtk();
        // Deliverer receives the weapon in the same x, y, z, w layout as the saved stash rows.
        Del.CurrentWeapon = new Vector4(currentWep.relativeNo, currentWep.level, currentWep.atk, currentWep.skill);
    }

    /// <summary>
    /// Only opens the confirm popup with the weapon's price; the sale itself happens in
    /// confirmSell, using the stored wepIndex.
    /// </summary>
    public void sellWep(int _wepIndex)
    {
        confirmWindow.enablePopout(this.gameObject.name);
        AM.SEPlayOneShot(88);
        sellPrice.text = wepLists[_wepIndex].price.ToString();
        wepIndex = _wepIndex;
        hintText.text = Lng_Control.Lng_translation("確定將此武器售出嗎?");
    }

    /// <summary>
    /// Shows the summed price of every stash weapon, so prices 700 and 800 show 1500; -50 tells
    /// confirmSell to sell them all.
    /// </summary>
    public void sellAllWep()
    {
        confirmWindow.enablePopout(this.gameObject.name);
        AM.SEPlayOneShot(88);
        int eachSum = 0;
        for (int i = 0; i < wepLists.Count; i++)
        {
            eachSum += wepLists[i].price;
        }
        sellPrice.text = eachSum.ToString();
        wepIndex = -50;
        hintText.text = Lng_Control.Lng_translation("確定售出所有持有武器嗎?") +  "\n" + Lng_Control.Lng_translation("(不含裝備武器)");
    }

    /// <summary>
    /// Sets up an enchant confirmation for the equipped weapon at a shown cost of 10,000, the
    /// amount confirmSell deducts.
    /// </summary>
    public void Enchant()
    {
        print("Enchant current weapon");
        confirmWindow.enablePopout(this.gameObject.name);
        AM.SEPlayOneShot(88);
        sellPrice.text = "10,000";
        wepIndex = -100;
        hintText.text = Lng_Control.Lng_translation("確定進行附魔嗎?") + "\n" + Lng_Control.Lng_translation("對象：") + Lng_Control.Lng_translation(currentWep.name);
    }

    public void enchantHint()
    {
        Des.DisplayDescription(GameObject.Find("UGUI/Blacksmith/Window/Scroll/Image").GetComponent<Image>().overrideSprite,Lng_Control.Lng_translation("附魔強化"),
            Lng_Control.Lng_translation("附魔強化為賦予當前武器的技能效果，可以為武器提供額外的功能，但該能力無法疊加，若有新能力導入則會直接覆蓋。") + "\n" + Lng_Control.Lng_translation("附魔費用 10,000金幣"), new Vector3(0,0,0));
    }

    /// <summary>
    /// Weighted random pick. It sums the weights of entries from index 1, draws an integer below
    /// that sum, then walks entries from index 0, subtracting each weight until the draw falls
    /// below zero. With weights 0, 5, 3, 2 the sum is 10, and a draw of 6 becomes 6, then 1, then
    /// -2 at index 2, so EC[2].skillNo is returned.
    /// </summary>
    private int pickEnchantSkill()
    {
        int weightSum = 0;
        for (int i = 1; i < EC.Length; i++) //剔除無能力
        {
            weightSum += EC[i].weight;
        }
        int rand = UnityEngine.Random.Range(0, weightSum);
        int j = 0;
        for (; j < EC.Length; j++)
        {
            rand -= EC[j].weight;
            if (rand < 0) break;
        }
        return EC[j].skillNo;
    }


    /// <summary>
    /// Carries out the action the popup was opened for, chosen by wepIndex. Except for the -1 case,
    /// which returns early, it then resets wepIndex, refreshes the slots and currency display,
    /// closes the popup and saves the stash.
    /// </summary>
    public void confirmSell()
    {
        if(wepIndex == -100)
        {
            // Enchanting needs at least 10,000 gold and one scroll; gold is checked first, so a
            // player with neither sees the gold message.
            scrollamount = Base64.loadDecrypted("SCROLL", 6, 27);
            if (Base64.consumeGold(-1) < 10000) //param = -1 return current amount
            {
                MD.DisplayMsg(Lng_Control.Lng_translation("金幣不足"), 1.5f);
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
            }
            else if (scrollamount <= 0)
            {
                MD.DisplayMsg(Lng_Control.Lng_translation("附魔卷軸不足"), 1.5f);
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
            }
            else
            {
                // consumeGold takes the positive amount to spend here, unlike the -1 query above.
                Base64.consumeGold(10000);
                Base64.saveScroll(-1);

                AM.SEPlayOneShot((int)SoundLib.sound.BlackSmith_Enchant);
                // The rolled skill replaces the weapon's previous skill outright.
                currentWep.skill = pickEnchantSkill();
                AnalyticsConrtorl.Report_Enchant_Analytics(currentWep.skill);
                Base64.SaveCurWep(currentWep);
                Del.CurrentWeapon = new Vector4(currentWep.relativeNo, currentWep.level, currentWep.atk, currentWep.skill);
                enchantEffect.Play();
                StartCoroutine(refreshCurWep(1.1f));
            }
        }
        else if(wepIndex == -50)
        {
            AM.SEPlayOneShot((int)SoundLib.sound.Gold);
            // Each weapon is paid out and reported from the front until the list is empty; then
            // the saved stash key is deleted.
            while(wepLists.Count > 0)
            {
                Base64.depositGold(wepLists[0].price);
                AnalyticsConrtorl.Report_SellWep_Analytics(wepLists[0].relativeNo, wepLists[0].price);
                wepLists.RemoveAt(0);
            }
            PlayerPrefs.DeleteKey("STASHINWEAPON");
            refreshExistenceText();
        }
        else
        {
            // -1 means no sale was set up, so nothing is sold and the popup stays open.
            if (wepIndex == -1) { Debug.LogError("***************ERROR OCCURED. PLEASE CHECK YOUR wepIndex.***************"); return; }
            AM.SEPlayOneShot((int)SoundLib.sound.Gold);
            Base64.depositGold(wepLists[wepIndex].price);
            AnalyticsConrtorl.Report_SellWep_Analytics(wepLists[wepIndex].relativeNo, wepLists[wepIndex].price);
            wepLists.RemoveAt(wepIndex);
            refreshExistenceText();
        }
        wepIndex = -1;
        refreshWepsViaList();
        CI.refreshCurrencies();
        confirmWindow.closePopout(this.gameObject.name);
        // Runs last so the save reflects the removals made above.
        RefreshWeaponListAndSave();
    }

    /// <summary>
    /// Writes wepLists to storage only when it holds 1 to 100 weapons. An empty list deletes the
    /// saved key instead, and more than 100 logs an error and saves nothing.
    /// </summary>
    void RefreshWeaponListAndSave()
    {
        if (wepLists.Count > 100 || wepLists.Count < 0) { Debug.LogError("WEAPON LIMIT EXCEEDED. PLEASE CHECK OWNED WEAPON AMOUNT."); return; }
        if (wepLists.Count == 0) { print("NO WEAPON EXIST. EXITING."); PlayerPrefs.DeleteKey("STASHINWEAPON");  return; }

        Base64.SaveAllWeapons(wepLists);
    }

    /// <summary>
    /// Saves the equipped weapon and the stash locally before starting the account upload, so the
    /// upload follows both saves.
    /// </summary>
    public void closeBlacksmith()
    {
        AM.SEPlayOneShot((int)SoundLib.sound.Cancel);
        Base64.SaveCurWep(currentWep);
        RefreshWeaponListAndSave();
        StartCoroutine( DBIO.dbAcc() );
    }

    /// <summary>
    /// Shows the no-weapon notice exactly when the stash list is empty.
    /// </summary>
    void refreshExistenceText()
    {
        if(wepLists.Count > 0) { Existence.SetActive(false); }
        else { Existence.SetActive(true); }
    }
}

/// <summary>
/// One row of the enchant skill XML; weight sets the row's share in pickEnchantSkill, and skillName
/// is used as a translation key for display.
/// </summary>
[System.Serializable]
public class EnchantClass
{
    public int skillNo;     //技能編號
    public int skillType;   //效果型態
    public int skillLV;     //技能LV
    public int AcPo;        //作用點位
    public string skillName;     //技能名稱
    public int calcWay;     //計算組態
    public int effect;      //效果
    public int value;       //數值
    public int duration;    //持續時間
    public int weight;      //權重
}
