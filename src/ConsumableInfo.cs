/*
 * Keeps gold and crystal amounts in local fields for display and mirrors every change to Base64,
 * which holds the stored totals. refreshCurrencies reloads both from Base64 and shows them with
 * thousands separators, and each consume method updates the field, the text and the store
 * together.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumableInfo : MonoBehaviour {
	public Sprite[] headSprites;
	private Image head;
	private int crystal,gold;
	private Text crystalText,goldText;

	private void Awake () {
		// Only scene index 1 has the head image; Start repeats the same check, so head is never
		// read in other scenes.
		if(Application.loadedLevel==1)//daily
			head=GameObject.Find("UGUI/TopUI/UIHead/Image").GetComponent<Image>();
		crystalText=GameObject.Find("UGUI/Currencies/CrystalBar/Amount").GetComponent<Text>();
		goldText=GameObject.Find("UGUI/Currencies/GoldBar/Amount").GetComponent<Text>();
		Base64.initCurrency(gold,crystal);
	}

	private void Start () {
		if(Application.loadedLevel==1)//daily
			head.overrideSprite=headSprites[Base64.loadDecrypted("CHARCHOOSE",8,7)];
		refreshCurrencies();
	}

	private void Update () {
	
	}

	public void consumeCrystal(int value,string caller){
		print(caller+" consumes "+value+" crystal");
		crystal-=value;
		crystalText.text=crystal.ToString("n0");
		Base64.consumeCrystal(value);
	}

	public void consumeGold(int value,string caller){
		print(caller+" consumes "+value+" gold");
		gold-=value;
		goldText.text=gold.ToString("n0");
		Base64.consumeGold(value);
	}

	public void refreshCurrencies(){
		// Passing -1 to the consume calls is used to read the current totals, whose return values
		// replace the fields.
		gold=Base64.consumeGold(-1);
		crystal=Base64.consumeCrystal(-1);
		crystalText.text=crystal.ToString("n0");
		goldText.text=gold.ToString("n0");
	}

	/// <summary>
	/// Strictly greater: with 100 gold, a cost of 100 returns false.
	/// </summary>
	public bool enoughToConsumeGold(int value){
		if(gold>value)
			return true;
		else
			return false;
	}

	public bool enoughToConsumeCrystal(int value){
		if(crystal>value)
			return true;
		else
			return false;
	}
}
