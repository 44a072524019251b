using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine's buttons and its two prompts, on "Main Camera" beside GameManager.
/// </summary>
public class SlotsUI : MonoBehaviour {

	// 0..2 the bet buttons, 3 the pull, 5 the notice board's button (4 is not used).
	// GoPlaySlots locks them in its Awake, so they are set in the inspector.
	public Button[] Btn;
	// The images of the three bet buttons that show which one is chosen.
	public GameObject[] BtnObj;
	// [0] chosen, [1] not chosen
	public Sprite[] BtnS;
	// The bar's message, which shows the no-money prompt and the ad offer.
	public Bar_Message_Display Message;

	// The chosen stake is more than the balance.
	public void setnoMoney () {
		Message.DisplayMsg ("金幣不足", 1.5f, 0.15f);
	}

	// Under 100 gold after a pull.
	public void setAD_Pop_Up () {
		Message.DisplayMsg ("金幣快用完了，看廣告領金幣", 1.5f, 0.15f);
	}
}
