using UnityEngine;

/// <summary>
/// On the town's prime31buy object: when the billing plug-in reports a purchase paid, grants the
/// store pack that ShopMall.buy saved under "BRAVE", its funcValue in crystal. A failed purchase
/// grants nothing.
/// </summary>
public class PurchaseListener : MonoBehaviour {
	void OnEnable () {
		GoogleIAB.purchaseSucceededEvent += purchaseSucceeded;
	}

	void OnDisable () {
		GoogleIAB.purchaseSucceededEvent -= purchaseSucceeded;
	}

	void purchaseSucceeded (string sku) {
		int pack = Base64.loadDecrypted ("BRAVE", 16, 21);
		Base64.depositCrystal ((int)GameObject.Find ("Deliverer").GetComponent<Deliverer> ().ItemDataLists [pack].funcValue);
		GameObject.Find ("UGUI/TopUI").GetComponent<ConsumableInfo> ().refreshCurrencies ();
	}
}
