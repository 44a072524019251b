/*
 * Sends gameplay events to Unity Analytics from static methods that any script can call without an
 * instance. Each Report_ method builds a new dictionary of named values and passes it, with a
 * fixed event name, to Analytics.CustomEvent. Report_IAB_Analytics instead records an in-app
 * purchase through Analytics.Transaction. No state is kept between calls, so they can come in any
 * order.
 */
using UnityEngine;
using System.Collections.Generic;//引入其他空間 dictionary
using UnityEngine.Analytics;
public class AnalyticsConrtorl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void ReportAnalytics()
	{

    

	}

//購買商品
   public static  void Report_Purchase_Analytics(int merchandizeNo,int price)
	{
  
        // The reports are grouped by event name and parameter key, so a changed one no longer
        // lines up with earlier data.
        string eventName = "PurchaseItems";
    	 // Add throws on a repeated key, so keys must be unique within one dictionary; each method
    	 // here adds distinct keys.
    	 var parameters = new Dictionary<string, object>();
      parameters.Add("MerchandizeNo",merchandizeNo);
      parameters.Add("Price",price);
        Analytics.CustomEvent(eventName, parameters);

	 }//商品

	 //出售商品
   public static  void Report_Sell_Analytics(int merchandizeNo,int price)
	{
  
        string eventName = "SellItems";
    	 var parameters = new Dictionary<string, object>();
       parameters.Add("MerchandizeNo",merchandizeNo);
       parameters.Add("Price",price);
        Analytics.CustomEvent(eventName, parameters);

	 }//出售商品


	 	//出售武器
   public static  void Report_SellWep_Analytics(int wepNo ,int price)
	{
  
        string eventName = "SellWeapon";
    	 var parameters = new Dictionary<string, object>();
       parameters.Add("WeaponNo",wepNo);
       parameters.Add("Price",price);

        Analytics.CustomEvent(eventName, parameters);

	 }//出售武器


	 	//裝備武器
   public static  void Report_EquipWep_Analytics(WeaponInStash old_one,WeaponInStash new_one)
	{
  
        // Reports an equip under its own event name, separate from item sales.
        string eventName = "EquipWeapon";
    	 var parameters = new Dictionary<string, object>();
       // Both arguments are dereferenced, so neither may be null. The old and new weapon values
       // are sent side by side under keys prefixed Old and New.
       parameters.Add("OldWeaponNo",old_one.relativeNo);
       parameters.Add("OldWeaponAtk",old_one.atk);
       parameters.Add("OldWeaponSkill",old_one.skill);
       parameters.Add("NewWeaponNo",new_one.relativeNo);
       parameters.Add("NewWeaponAtk",new_one.atk);
       parameters.Add("NewWeaponSkill",new_one.skill);

        Analytics.CustomEvent(eventName, parameters);

	 }//裝備武器


   //獲得武器
   public static  void Report_WeaponGet_Analytics(int Source,Vector3 Weapon)
	{
  
        string eventName = "WeaponAcquire";
    	 var parameters = new Dictionary<string, object>();
       parameters.Add("Source",Source);
       // The three weapon values arrive packed in one Vector3 (x = number, y = level, z = attack),
       // so they are sent as floats even when they hold whole numbers.
       parameters.Add("WeaponNo",Weapon.x);
       parameters.Add("WeaponLevel",Weapon.y);
       parameters.Add("WeaponAtk",Weapon.z);
       Analytics.CustomEvent(eventName, parameters);

	 }//獲得武器

   
   //老虎機
   public static  void Report_SlotMachine_Analytics(int odd,int Bet,int Money)
	{
  
        string eventName = "SlotMachine";
    	 var parameters = new Dictionary<string, object>();
       // Records one slot machine spin: the odds, the amount bet and the gold won, each as passed
       // in.
       parameters.Add("GamblingOdd",odd);
       parameters.Add("Bet",Bet);
       parameters.Add("WinGold",Money);

        Analytics.CustomEvent(eventName, parameters);

	 }//老虎機

   //升級能力
   public static  void Report_Ability_Analytics(int Ability,int Coins,int Level,int Value)
	{
  
        string eventName = "AbilityPromotion";
    	 var parameters = new Dictionary<string, object>();
       // Each ability upgrade sends the ability id, its cost, the level reached and the value
       // added.
       parameters.Add("Ability",Ability);
       parameters.Add("CostAmount",Coins);
       parameters.Add("AbilityLevel",Level);
       parameters.Add("IncreasingValue",Value);

        Analytics.CustomEvent(eventName, parameters);

	 }//升級能力

    //Gender
   public static  void Report_Gender_Analytics(int Gender)
	{
  
        string eventName = "CharacterCreating";
    	 var parameters = new Dictionary<string, object>();
       // Sent when a character is created, carrying the chosen gender as an int.
       parameters.Add("Gender",Gender);
        Analytics.CustomEvent(eventName, parameters);
	 }//Gender

    //看廣告
   public static  void Report_UnityAds_Analytics(int Source)
	{
  
        string eventName = "UnityAds";
    	 var parameters = new Dictionary<string, object>();
       parameters.Add("Source",Source);
        Analytics.CustomEvent(eventName, parameters);
	 }

    //魔法師附魔
   public static  void Report_Enchant_Analytics(int skill)
	{
  
        string eventName = "Enchant";
    	 var parameters = new Dictionary<string, object>();
       parameters.Add("Skill",skill);
        Analytics.CustomEvent(eventName, parameters);
	 }

      //in App Transaction progressthis.

      public  static void Report_IAB_Analytics(string ProductName, decimal price,string currency)
      {
        // Uses the dedicated transaction event rather than CustomEvent. The two null arguments
        // mean no receipt or signature data is attached to the purchase.
        Analytics.Transaction(ProductName,price,currency,null,null);
      }
     }
