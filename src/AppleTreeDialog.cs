/*
 * Shows a merchant gift popup and pays out crystals when it is dismissed. popout blocks building
 * entry and button clicks through GlobalTransmitter, then shows the merchant and window. While the
 * merchant is visible, the next left click in Update hides both, grants the reward and restores
 * input after a short delay. closeit hides the same popup without a reward.
 */
using UnityEngine;
using System.Collections;

public class AppleTreeDialog : MonoBehaviour {
	private PopoutScale window;
	private GameObject merchant;
	private MessageDisplay MD;
	private GlobalTransmitter GT;
	private ConsumableInfo CI;

	public LngControl Lng_Control;

	// Use this for initialization
	void Awake () {
		window = GameObject.Find("UGUI/AppleTreeUI/Window").GetComponent<PopoutScale>();
		merchant = GameObject.Find("UGUI/AppleTreeUI/Merchant");
		MD = GameObject.Find("UGUI/Message").GetComponent<MessageDisplay>();
		GT = GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
		CI = GameObject.Find("UGUI/TopUI").GetComponent<ConsumableInfo>();
	}
	void Start () {
		merchant.SetActive(false);
	}
	
	void Update () {
		if(merchant.activeSelf&&Input.GetMouseButtonDown(0)){
			merchant.SetActive(false);
			window.closeImmediately(name);
			// Input comes back 0.1 s later, so this same click does not also reach buildings or
			// buttons.
			StartCoroutine(enableHouseClick(0.1f));
			
			// The integer overload of Range excludes its upper bound, so the reward is 1, 2 or 3.
			int _magicCrystalAmount = Random.Range(1,4);
			Base64.depositCrystal(_magicCrystalAmount);
			StartCoroutine(DBIO.dbCrystal());
			CI.refreshCurrencies();
			MD.DisplayMsg(Lng_Control.Lng_translation("獲得")+" "+_magicCrystalAmount+Lng_Control.Lng_translation("水晶"),1.5f);
		}
	}

	public void popout(){
		// Buildings and buttons wait while the gift shows, so its dismissing tap does nothing else.
		GT.setEnableBuildingEntering(false,name);
		GT.setEnableButtonClicking(false,name);
		merchant.SetActive(true);
		window.enablePopout(name);
	}

	public void closeit(){
		merchant.SetActive(false);
		window.closePopout(name);
		StartCoroutine(enableHouseClick(0.1f));
	}

	IEnumerator enableHouseClick(float waitTime){
		yield return new WaitForSeconds(waitTime);
		GT.setEnableBuildingEntering(true,name);
		GT.setEnableButtonClicking(true,name);
	}
}
