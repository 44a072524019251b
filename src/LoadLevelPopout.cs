/*
 * Asks for confirmation before leaving for the bar or the endless chapter. popoutConfirm locks
 * building entering and button clicking, fills the title and hint, and opens the window. enter
 * stores the chosen index under the SCENE key and loads scene 4. CancelAndRecover unlocks both
 * flags again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadLevelPopout : MonoBehaviour {
	private GlobalTransmitter GT;

	private PopoutScale ConfirmWindow;
	private Text titleText;
	private Text hintText;
	private Button confirm;

	private AudioManager AM;

	public LngControl Lng_Control;

	private string hint="確定進入?";
	/// <summary>
	/// Titles are picked with the index minus two, so only indexes 2 and 3 are valid: 2 gives the
	/// first title and 3 the second.
	/// </summary>
	private string[] titleStr=new string[]{"酒吧","無盡"};
	private int index=-1;

	private void Awake () {
		GT=GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();

		ConfirmWindow=GameObject.Find("UGUI/LoadLevelPopout/ConfirmWindow").GetComponent<PopoutScale>();
		titleText=GameObject.Find("UGUI/LoadLevelPopout/ConfirmWindow/Title").GetComponent<Text>();
		hintText=GameObject.Find("UGUI/LoadLevelPopout/ConfirmWindow/Hint").GetComponent<Text>();
		confirm=GameObject.Find("UGUI/LoadLevelPopout/ConfirmWindow/Confirm").GetComponent<Button>();

		AM=GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}

	private void Start () {
		for(int i=0;i<2;i++){
			hint=Lng_Control.Lng_translation(hint);
			titleStr[i]=Lng_Control.Lng_translation(titleStr[i]);
		}
	}

	private void Update () {

	}

	public void popoutConfirm(int _index){
		//把建築物的互動設為false
		GT.setEnableBuildingEntering(false,gameObject.name);
		//把按鈕互動的flag設為false
		GT.setEnableButtonClicking(false,gameObject.name);
		
		titleText.text=titleStr[_index-2];
		hintText.text=hint;

		index=_index;
		
		ConfirmWindow.enablePopout(gameObject.name);
	}

	public void enter(){
		AM.SEPlayOneShot(88);

		// The button is disabled before loading, so it takes no further presses while the scene
		// loads.
		confirm.enabled=false;
		//進入酒吧或無盡章節
		PlayerPrefs.SetInt("SCENE",index);
		Application.LoadLevel(4);
	}
	
	/// <summary>
	/// Restores both flags and plays the cancel sound, but does not close ConfirmWindow itself.
	/// </summary>
	public void CancelAndRecover(){
		AM.SEPlayOneShot((int)SoundLib.sound.Cancel);

		GT.setEnableBuildingEntering(true,gameObject.name);
		GT.setEnableButtonClicking(true,gameObject.name);
	}
}
