/*
 * Shows a leave-game confirmation when Escape is pressed. The message opens only while building
 * entering is allowed, and opening blocks entering, shows the mask and enlarges the Yes and No
 * buttons one after the other. ok saves through DBIO before quitting, and cancel reverses each
 * step of opening.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LeaveGame : MonoBehaviour {
	public LngControl Lng_Control;

	private bool activateConfirm=false;

	private GlobalTransmitter GT;
	private Image UIMask;
	private GameObject MessageBar;
	private Text Msg;
	private Enlarge[] buttons = new Enlarge[2];
	private bool enableShrink=true;

	private void Awake () {
		GT=GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
		UIMask=GameObject.Find("UGUI/UIMask").GetComponent<Image>();
		MessageBar=GameObject.Find("UGUI/ConfirmLeave/Message");
		Msg=GameObject.Find("UGUI/ConfirmLeave/Message/Text").GetComponent<Text>();
		buttons[0]=GameObject.Find("UGUI/ConfirmLeave/Yes").GetComponent<Enlarge>();
		buttons[1]=GameObject.Find("UGUI/ConfirmLeave/No").GetComponent<Enlarge>();
	}

	private void Start () {
		MessageBar.SetActive(false);
	}

	private void Update () {
		// Opening clears enableShrink and only cancel or setEnableShrink(true) sets it again, so
		// while the dialog is open the else branch is reached only after setEnableShrink(true) has
		// been called.
		if(Input.GetKeyDown(KeyCode.Escape)&&enableShrink==true){
			if(activateConfirm==false){
				if(GT.getEnableBuildingEntering()==true){
					enableShrink=false;
					activateConfirm=true;
					GT.setEnableBuildingEntering(false,gameObject.name);
					UIMask.enabled=true;
					MessageBar.SetActive(true);
					Msg.text=Lng_Control.Lng_translation("確定離開遊戲嗎？");
					StartCoroutine(buttonsEnlarge(0.25f));
				}
			}else
				cancel();
		}
	}

	public void setEnableShrink(bool b){
		enableShrink=b;
	}

	public void ok(){
		StartCoroutine(doExit());
	}

	IEnumerator doExit(){
		// Waits for the whole DBIO.dbAcc coroutine, so the quit comes after the save finishes.
		yield return StartCoroutine(DBIO.dbAcc());
		print("saving done, now exiting...");
		Application.Quit();
	}

	public void cancel(){
		activateConfirm=false;
		GT.setEnableBuildingEntering(true,gameObject.name);
		UIMask.enabled=false;
		MessageBar.SetActive(false);
		buttons[0].shrink();
		buttons[1].shrink();
		enableShrink=true;
	}

	/// <summary>
	/// With 0.25 s, Yes enlarges 0.25 s after opening and No 0.5 s after; cancel shrinks both even
	/// if No has not enlarged yet.
	/// </summary>
	IEnumerator buttonsEnlarge(float waitTime){
		yield return new WaitForSeconds(waitTime);
		buttons[0].enlarge();
		yield return new WaitForSeconds(waitTime);
		buttons[1].enlarge();
	}

	public bool getActivateConfirm(){
		return activateConfirm;
	}
}
