/*
 * Keeps the player's crystal and gold counts for the top bar labels. Awake seeds Base64 with the
 * default counts, then takes the counts returned by Base64.consumeCrystal and consumeGold when
 * called with -1. The labels are first written by a consume call or by refreshCurrencies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConsumableInfoBar : MonoBehaviour {

	//crystal and gold
	private Text crystalText, goldText;
	private int crystal = 65535, gold = 1000000;


	void Awake () {
		crystalText = GameObject.Find("Canvas/Top_UI/Top_Crystal/Amount").GetComponent<Text>();
		goldText = GameObject.Find("Canvas/Top_UI/Top_Gold/Amount").GetComponent<Text>();
		Base64.initCurrency (gold, crystal);
		crystal = Base64.consumeCrystal (-1);
		gold = Base64.consumeGold (-1);
	}

	void Start () {
	
	}
	

	void Update () {
	
	}

	public int getCrystal(){ return crystal; }
	public int getGold(){ return gold; }

	public void consumeCrystal(int value, string caller)
	{
		print (caller + " consumes " + value + " crystal");
		// Only the local count and its label change here; refreshCurrencies replaces both with the
		// values from Base64 again.
		crystal -= value;
		crystalText.text = crystal.ToString("n0");
	}
	public void consumeGold(int value, string caller)
	{
		print (caller + " consumes " + value + " gold");
		gold -= value;
		goldText.text = gold.ToString("n0");
	}
	
	public void refreshCurrencies()
	{
		gold = Base64.consumeGold (-1);
		crystal = Base64.consumeCrystal (-1);
		crystalText.text = crystal.ToString ("n0");
		goldText.text = gold.ToString ("n0");
	}
	

	public bool enoughToConsumeGold(int value)
	{
		// The comparison is strictly greater: with 100 gold, a cost of 100 returns false.
		if (gold > value)
		{
			return true;
		}
		return false;
	}
	
	public bool enoughToConsumeCrystal(int value)
	{
		if (crystal > value)
		{
			return true;
		}
		return false;
	}
}
