/*
 * Opens and closes the shop page. Start hides the currency bar and shrinks the page to zero scale.
 * openShopPage pops the page out, shows the currencies, disables player control and refreshes the
 * shop inventory. closeShopPage reverses these steps, re-enables non-UI clicks on the background
 * and refreshes the item field.
 */
using UnityEngine;

public class MysteriousMerchant : MonoBehaviour
{
	GameObject TitleCurrencies;
	Transform ShopPage;
	ItemFieldControl IFC;
	Player_Control PC;

	void Awake()
	{
		TitleCurrencies = GameObject.Find ("UGUI/Currencies");
		ShopPage = GameObject.Find ("UGUI/ShopPage").transform;
		IFC = GameObject.Find ("UI/ItemField").GetComponent<ItemFieldControl> ();
		PC = GameObject.Find ("View/Player").GetComponent<Player_Control> ();
	}

	// Use this for initialization
	void Start ()
	{
		TitleCurrencies.SetActive (false);
		ShopPage.localScale = Vector3.zero;
	}
	
	void Update ()
	{
	
	}

	public void openShopPage()
	{
		ShopPage.GetComponent<PopoutScale> ().enablePopout (this.gameObject.name);
		TitleCurrencies.SetActive (true);
		PC.enabled = false;
		ShopPage.GetComponent<ShopMall> ().refreshInventory ();

	}

	public void closeShopPage()
	{
		ShopPage.GetComponent<PopoutScale> ().closePopout (this.gameObject.name);
		TitleCurrencies.SetActive (false);
		GameObject.Find ("Background").GetComponent<BackGroundControl> ().enableNonUIClick = true;
		IFC.refreshInventory ();
		PC.enabled = true;
	}
}
