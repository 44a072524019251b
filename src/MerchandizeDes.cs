/*
 * Makes a shop slot open the shared description window when clicked. Awake gathers the Images and
 * Texts under the parent. 0.1 s after Start, the click listener is added only if the second image
 * is enabled. A click shows the fifth image's sprite, the second text and the item description
 * from Deliverer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MerchandizeDes : MonoBehaviour {
	public int merchandizeNo;
	private Image[] MerchandizeImg;
	private Text[] MerchandizeName;
	private Deliverer Del;
	private Description Des;

	private void Awake () {
		MerchandizeImg=transform.parent.GetComponentsInChildren<Image>();
		MerchandizeName=transform.parent.GetComponentsInChildren<Text>();
		Del=GameObject.Find("Deliverer").GetComponent<Deliverer>();
		Des=GameObject.Find("UGUI/Description/Window").GetComponent<Description>();
	}

	private void Start () {
		StartCoroutine(WaitAndDelegate(0.1f));
	}

	private void Update () {
	
	}

	IEnumerator WaitAndDelegate(float waitTime){
		yield return new WaitForSeconds(waitTime);
		// The check runs once, 0.1 s after Start, so a slot whose image is enabled later never
		// gets a listener.
		if(MerchandizeImg[1].enabled==true){
			GetComponent<Button>().onClick.AddListener(() => 
				{ PopoutDes(); }
			);
		}
	}

	public void PopoutDes(){
		Des.DisplayDescription(
			MerchandizeImg[4].overrideSprite
			,MerchandizeName[1].text
			,Del.ItemDataLists[merchandizeNo].itemDes
			,Vector3.zero);
	}
}
