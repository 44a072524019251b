/*
 * Runs the character upgrade page: it loads the chosen character's base numbers from XML, swaps in
 * the saved character when one exists, shows the four attributes with their next upgrade cost and
 * gain, and spends gold to raise a level. Awake caches UI lookups, reads the chosen number and
 * parses the XML into CA. Start then waits for loadChar, which either saves the XML values as the
 * first record or copies the saved one in. refreshAllStats redraws the page and hands CA to
 * Deliverer, and closeMenu saves before closing.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class MainCharData : MonoBehaviour {
    /// <summary>
    /// Levels below 400 can still be bought; at 400 an attribute shows MAX.
    /// </summary>
    int ATTRLVL_MAX_THRESHOLD=400;
    /// <summary>
    /// Ceiling for attr[2]; calcCC reaches exactly this at level 400.
    /// </summary>
    float CCLimit = 55;
    public TextAsset xmldata;
    public Sprite[] charSprites;
    public LngControl Lng_Control;
    /// <summary>
    /// Set in Awake; indexes both the XML table row and charSprites.
    /// </summary>
    int CharNo=-1;


    /// <summary>
    /// Handed to Deliverer by reference in refreshAllStats, so later changes reach it without
    /// another hand-off.
    /// </summary>
    public CharAttr CA = new CharAttr();

    ConsumableInfo CI;
    MessageDisplay MD;
    Deliverer Del;
    Text CharName;
    Text atkText, hpText, ccText, cdText, atkCostText, hpCostText, ccCostText, cdCostText, atkIncAmountText, hpIncAmountText, ccIncAmountText, cdIncAmountText;
    ParticleSystem[] ButtonsEffect = new ParticleSystem[4];
    AudioManager AM;
    Image MainChar;
    void Awake()
    {
        CI = GameObject.Find("UGUI/TopUI").GetComponent<ConsumableInfo>();
        CharName = GameObject.Find("UGUI/CharPage/Window/AttrTable/CharName").GetComponent<Text>();
        atkText = GameObject.Find("UGUI/CharPage/Window/AttrTable/Values/AtkSlot/AtkText").GetComponent<Text>();
        hpText = GameObject.Find("UGUI/CharPage/Window/AttrTable/Values/HpSlot/HpText").GetComponent<Text>();
        ccText = GameObject.Find("UGUI/CharPage/Window/AttrTable/Values/CCSlot/CCText").GetComponent<Text>();
        cdText = GameObject.Find("UGUI/CharPage/Window/AttrTable/Values/CDSlot/CDText").GetComponent<Text>();
        atkCostText = GameObject.Find("UGUI/CharPage/Window/AttrTable/AddBtns/AddAtkBtn/Price").GetComponent<Text>();
        hpCostText = GameObject.Find("UGUI/CharPage/Window/AttrTable/AddBtns/AddHpBtn/Price").GetComponent<Text>();
        ccCostText = GameObject.Find("UGUI/CharPage/Window/AttrTable/AddBtns/AddCCBtn/Price").GetComponent<Text>();
        cdCostText = GameObject.Find("UGUI/CharPage/Window/AttrTable/AddBtns/AddCDBtn/Price").GetComponent<Text>();
        atkIncAmountText = GameObject.Find("UGUI/CharPage/Window/AttrTable/UpgradeAmount/UpgradeAtk").GetComponent<Text>();
        hpIncAmountText = GameObject.Find("UGUI/CharPage/Window/AttrTable/UpgradeAmount/UpgradeHp").GetComponent<Text>();
        ccIncAmountText = GameObject.Find("UGUI/CharPage/Window/AttrTable/UpgradeAmount/UpgradeCc").GetComponent<Text>();
        cdIncAmountText = GameObject.Find("UGUI/CharPage/Window/AttrTable/UpgradeAmount/UpgradeCd").GetComponent<Text>();
        MD = GameObject.Find("UGUI/Message").GetComponent<MessageDisplay>();
        Del = GameObject.Find("Deliverer").GetComponent<Deliverer>();
        MainChar = GameObject.Find("UGUI/CharPage/Window/CharImage").GetComponent<Image>();
        AM = GameObject.Find("AudioSource").GetComponent<AudioManager>();
        CharNo = Base64.loadDecrypted("CHARCHOOSE", 8, 7);
        // addStats plays ButtonsEffect[statNo], so the child order found here must follow stat
        // order 0 to 3.
        ButtonsEffect=GameObject.Find("UGUI/CharPage/Window/AttrTable/AddBtns").GetComponentsInChildren<ParticleSystem>();
        ReadCharXML(CharNo);
    }
    /// <summary>
    /// Waits for loadChar, which itself yields one frame before reading saved data, then redraws.
    /// </summary>
    IEnumerator Start()
    {
        yield return StartCoroutine(loadChar());

        refreshAllStats();
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Reads row _charNo of the table under the first ROOT node, one attribute per path. Every
    /// value except the name must parse as a number or the parse call throws. Values and levels are
    /// stored in the order atk, hp, cc, cd as indexes 0 to 3.
    /// </summary>
    void ReadCharXML(int _charNo)
    {
        XMLParser xmlParser = new XMLParser();
        XMLNode xmlNode = xmlParser.Parse(xmldata.text);
        
        string _strNo = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@charNo");
        string _strName = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@charName");
        string _strAtk = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@atk");
        string _strHp = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@hp");
        string _strCC = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@cc");
        string _strCD = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@cd");
        string _strAtkLvl = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@atkLevel");
        string _strHpLvl = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@hpLevel");
        string _strCCLvl = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@ccLevel");
        string _strCDLvl = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@cdLevel");
        string _strHeight = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@height");
        string _strReflectX = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@reflectForceX");
        string _strReflectY = xmlNode.GetValue("ROOT>0>table>" + _charNo + ">@reflectForceY");
        float[] _fattr = new float[4];
        int[] _lvl = new int[4];
        _fattr[0] = float.Parse(_strAtk); _fattr[1] = float.Parse(_strHp); _fattr[2] = float.Parse(_strCC); _fattr[3] = float.Parse(_strCD);
        _lvl[0] = int.Parse(_strAtkLvl); _lvl[1] = int.Parse(_strHpLvl); _lvl[2] = int.Parse(_strCCLvl); _lvl[3] = int.Parse(_strCDLvl);
        CA.init(int.Parse(_strNo), _strName, _fattr, _lvl, float.Parse(_strHeight),new Vector2(float.Parse(_strReflectX),float.Parse(_strReflectY)));
    }
    /// <summary>
    /// Writes CA as thirteen comma-separated fields in the order listed below, stores them through
    /// Base64.saveChar, then starts DBIO.dbAcc as a coroutine.
    /// </summary>
    void saveChar()
    {
        print("***save char***");
        /*
             * charNo,charName,initial attack 0,initial HP 1,initial cc 2,initial cd 3, attack level 4, hp level 5, cc level 6, cd level 7,height 8,reflectForceX 9, reflectForceY 10
             */
        string data = CA.charNo.ToString() + "," + CA.charName + ","
            + CA.attr[0].ToString() + "," + CA.attr[1].ToString() + "," + CA.attr[2].ToString() + "," + CA.attr[3].ToString() + ","
            + CA.attrLevel[0].ToString() + "," + CA.attrLevel[1].ToString() + "," + CA.attrLevel[2].ToString() + "," + CA.attrLevel[3].ToString() + ","
            + CA.height.ToString()+","+CA.reflectForce.x.ToString()+","+CA.reflectForce.y.ToString();
        Base64.saveChar(data);
        print("CA.attr[0]:" + CA.attr[0]);
        StartCoroutine(DBIO.dbAcc());
    }
    /// <summary>
    /// Rebuilds a saved record from a string split on the letter 'l': field 0 is the character
    /// number and fields 1 to 4 are the four levels. Each value is recomputed from its level and
    /// written with "f0" as a whole number, and height and reflect force are written as 3, 100 and
    /// 20. For example "0l10l0l0l0" gives attack calcAtk(10) = 112, HP 50, CC 0 and CD 100.
    /// </summary>
    void loadCharVieDb(string _db)
    {


        string[] tempData = _db.Split(new char[] { 'l' });
        int[] tempIData = iArrayAssignment(tempData, 0, 5);

        string changeData = tempData[0] + "," + CA.charName + "," + calcAtk(tempIData[1]).ToString("f0") + "," + calcHP(tempIData[2]).ToString("f0") + ","
            + calcCC(tempIData[3]).ToString("f0") + "," + calcCD(tempIData[4]).ToString("f0") + "," + tempData[1] + "," + tempData[2] + "," + tempData[3] + "," + tempData[4] + ","
                + "3,100,20";
        Base64.saveChar(changeData);
    }
    /// <summary>
    /// Yields one frame, sets the portrait, then reads the saved record. An empty name means
    /// nothing is saved yet, so the XML values already in CA become the first record; otherwise CA
    /// takes the saved values and shares their arrays through init(CharAttr).
    /// </summary>
    IEnumerator loadChar()
    {
        yield return null;
       
        MainChar.overrideSprite = charSprites[CharNo];
        CharAttr tmp = Base64.loadChar();
        if (tmp.charName == null || tmp.charName == string.Empty)
        {
            Debug.LogError("MainCharData:First init but I doubt it. It should not run. Please check.");
            saveChar();
        }
        else
        {
            CA.init(tmp);
            print("MainCharData::CA.init");
        }

            refreshAllStats();

       
    }


    /// <summary>
    /// The result is as long as the whole source array, but only the first length slots are filled,
    /// starting at array[initIndex]; the rest stay 0, and a source shorter than initIndex + length
    /// throws.
    /// </summary>
    int[] iArrayAssignment(string[] array, int initIndex, int length)
    {
        int[] tmp = new int[array.Length];
        for(int i=0;i<length;i++)
        {
            tmp[i] = int.Parse(array[initIndex + i]);
        }
        return tmp;
    }
    /// <summary>
    /// Same filling rule as iArrayAssignment, with float parsing.
    /// </summary>
    float[] fArrayAssignment(string[] array, int initIndex, int length)
    {
        float[] tmp = new float[array.Length];
        for (int i = 0; i < length; i++)
        {
            tmp[i] = float.Parse(array[initIndex + i]);
        }
        return tmp;
    }
     /// <summary>
     /// Redraws all four rows from CA. For an attribute below the level cap the price shown is
     /// upgradeCost of the next level; at the cap the price reads MAX and the button is disabled,
     /// and this method never enables it again.
     /// </summary>
     void refreshAllStats()
    {
        
        CharName.text = Lng_Control.Lng_translation(CA.charName);
        atkText.text = CA.attr[0].ToString();
        hpText.text = CA.attr[1].ToString();
        ccText.text = CA.attr[2].ToString("f1") + "%";
        cdText.text = CA.attr[3].ToString() + "%";
        
        if (CA.attrLevel[0] < ATTRLVL_MAX_THRESHOLD)
        {
            
            atkCostText.text = upgradeCost(CA.attrLevel[0] + 1).ToString("f0");
        }
        else
        {
            atkCostText.text = "MAX";
            atkCostText.GetComponentInParent<Button>().enabled = false;
        }
        if (CA.attrLevel[1] < ATTRLVL_MAX_THRESHOLD)
        {
            hpCostText.text = upgradeCost(CA.attrLevel[1] + 1).ToString("f0");
        }
        else
        {
            hpCostText.text = "MAX";
            hpCostText.GetComponentInParent<Button>().enabled = false;
        }
        // attr[2] also counts as maxed once within 0.01 of CCLimit, which absorbs float drift from
        // summing 0.2 and 0.1 steps: a value of 54.999 shows MAX rather than a price.
        if (CA.attrLevel[2] < ATTRLVL_MAX_THRESHOLD && CA.attr[2] + 0.01f < CCLimit)
        {
            ccCostText.text = upgradeCost(CA.attrLevel[2] + 1).ToString("f0");
        }
        else
        {
            ccCostText.text = "MAX";
            ccCostText.GetComponentInParent<Button>().enabled = false;
        }

        if (CA.attrLevel[3] < ATTRLVL_MAX_THRESHOLD)
        {
            cdCostText.text = upgradeCost(CA.attrLevel[3] + 1).ToString("f0");
        }
        else
        {
            cdCostText.text = "MAX";
            cdCostText.GetComponentInParent<Button>().enabled = false;
        }
        // Previews use the same step formulas as calcAtk and calcHP, for the next level.
        atkIncAmountText.text = "+" + (Mathf.Round(Mathf.Exp((float)(CA.attrLevel[0] + 1) / 178.89f) * 10.0f)).ToString();
        hpIncAmountText.text = "+" + (Mathf.Round(Mathf.Exp((float)(CA.attrLevel[1] + 1) / 404.67f) * Mathf.Pow((float)(CA.attrLevel[1] + 1),0.5f) * 10.0f)).ToString();
        // The next level gains 0.1 once it is above 150, as in calcCC.
        float ccIncAmountCalc=CA.attrLevel[2] >= 150 ?0.1f:0.2f;
        ccIncAmountText.text = "+" + ccIncAmountCalc.ToString("f1");
        cdIncAmountText.text = "+1";
        // Deliverer gets this same CA object, then its refreshAtk is called.
        Del.MainChar = CA;
        Del.refreshAtk();
    }
    /// <summary>
    /// Buys one level of attribute statNo. The price is taken for the next level before any check;
    /// gold is tested first but only spent when the level is also below the cap, so a maxed stat
    /// costs nothing. The new value is recomputed from the level by the matching calc function
    /// rather than added to, and each purchase is reported to analytics with the value cast to int.
    /// </summary>
    public void addStats(int statNo)
    {

        int cost=upgradeCost(CA.attrLevel[statNo]+1);
        if (CI.enoughToConsumeGold(cost))
        {
            AM.SEPlayOneShot((int)SoundLib.sound.BlackSmith_Enchant);
            if (CA.attrLevel[statNo] < ATTRLVL_MAX_THRESHOLD)
            {
                CI.consumeGold(cost, gameObject.name);
                CA.attrLevel[statNo]++;
                ButtonsEffect[statNo].Play();
                switch (statNo)
                {
                    case 0:
                        CA.attr[statNo] = calcAtk(CA.attrLevel[0]);
                        AnalyticsConrtorl.Report_Ability_Analytics(0, cost, CA.attrLevel[0], (int)CA.attr[statNo]);
                        break;
                    case 1:
                        CA.attr[statNo] = calcHP(CA.attrLevel[1]);
                        AnalyticsConrtorl.Report_Ability_Analytics(1, cost, CA.attrLevel[1], (int)CA.attr[statNo]);
                        break;
                    case 2:
                        CA.attr[statNo] = calcCC(CA.attrLevel[2]);
                        AnalyticsConrtorl.Report_Ability_Analytics(2, cost, CA.attrLevel[2], (int)CA.attr[statNo]);
                        // Pins attr[2] at CCLimit and stores level 399, one below the cap, so
                        // refreshAllStats shows MAX through the CCLimit test rather than the level
                        // test.
                        if (CA.attr[statNo] >= CCLimit)
                        {
                            CA.attr[statNo] = CCLimit;
                            CA.attrLevel[statNo] = ATTRLVL_MAX_THRESHOLD - 1;
                            refreshAllStats();
                        }
                        break;
                    case 3:
                        CA.attr[statNo] = calcCD(CA.attrLevel[3]);
                        AnalyticsConrtorl.Report_Ability_Analytics(3, cost, CA.attrLevel[3], (int)CA.attr[statNo]);
                        break;
                }
            }
                else
            {
                AM.SEPlayOneShot((int)SoundLib.sound.Deny);
                MD.DisplayMsg("數值已達上限。", 1.5f, 0.15f);
            }
            refreshAllStats();
        }
        else
        {
            AM.SEPlayOneShot((int)SoundLib.sound.Deny);
            print("not enough gold");
            MD.DisplayMsg("餘額不足。", 1.5f, 0.15f);
        }
    }
    /// <summary>
    /// Level times Level^1.3, about Level^2.3 rounded: level 1 costs 1, level 2 costs round(4.92) =
    /// 5, level 10 costs round(199.53) = 200.
    /// </summary>
    int upgradeCost(int Level)
    {
        return (int)Mathf.Round(Level * Mathf.Pow(Level, 1.3f));
    }
    /// <summary>
    /// Plays the close sound, saves CA and redraws before asking ButtonDad to close the menu.
    /// </summary>
    public void closeMenu()
    {
        AM.SEPlayOneShot(90);
        saveChar();
       loadChar();
        refreshAllStats();
        
        GameObject.Find("UGUI/Buttons").GetComponent<ButtonDad>().closeMenu();
    }
    /// <summary>
    /// Recursive sum from 10 at level 0, each level k adding round(exp(k/178.89)*10): levels 1 to 8
    /// add 10 and levels 9 and 10 add 11, so calcAtk(10) = 112. Recursion depth equals the level.
    /// </summary>
    public static float calcAtk(int level)
    {
        //y = exp(x / 178.89) * 10.0f
        if (level == 0) return 10;
        else
        return (calcAtk(level - 1) + Mathf.Round(Mathf.Exp((float)level / 178.89f) * 10.0f));
    }
    /// <summary>
    /// Same scheme from 50, level k adding round(exp(k/404.67)*sqrt(k)*10), so calcHP(4) =
    /// 50+10+14+17+20 = 111.
    /// </summary>
    public static float calcHP(int level)
    {
        //y = exp(x/404.67)*sqrt(x)*10.0f
        if (level == 0) return 50;
        else
        return (calcHP(level - 1) + Mathf.Round((Mathf.Exp((float)level / 404.67f) * Mathf.Pow((float)level,0.5f)) * 10.0f));
    }
    /// <summary>
    /// Adds 0.2 per level up to 150 (30 at level 150) and 0.1 per level after, so level 400 gives
    /// 55.
    /// </summary>
    public static float calcCC(int level)
    {
        //Limited: 55
        if (level == 0) return 0;
        else
            if (level>150)
                return calcCC(level - 1) + 0.1f;
            else
        return calcCC(level - 1) + 0.2f;
    }
    /// <summary>
    /// Linear, 100 at level 0 and one more per level, which is why the preview is fixed at +1.
    /// </summary>
    public static float calcCD(int level)
    {
        return 100.0f + level;
    }
}
