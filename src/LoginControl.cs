/*
 * Drives the login screen: switches among the login, register, quick-register and change-password
 * pages, and passes button actions on to LoginDatabaseControl coroutines. Each page switch slides
 * pages through PageMovie and rebinds the database control's TextGroup and PlaceHolderGroup to
 * that page's fields. A later database coroutine therefore reads whichever page was shown last.
 * Registering requires CanRegister, and hiding the UI after login is delayed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoginControl : MonoBehaviour
{	
	/// <summary>
	/// Taken from the same GameObject in Awake. The page methods rebind its field groups, and every
	/// button action runs one of its coroutines on this component.
	/// </summary>
	private LoginDatabaseControl LoginDatabase_Control;

	public LoginMessageDisplay LoginMessage_Display;

	public bool IsLogin;


	// Use this for initialization
	void Awake () {
		LoginDatabase_Control = GetComponent<LoginDatabaseControl>();
	}
	
	void Start() {
		print("IP:"+Network.player.ipAddress);
	}

	/// <summary>
	/// Set from a Toggle through setCanRegister. While it is false, register and
	/// fast_register_click start nothing and show message 16.
	/// </summary>
	public bool CanRegister;
	void Update () {
	}
	public void setCanRegister(Toggle Temp) {
			CanRegister = Temp.isOn;				
	}
	public Text account_txt;
	public Text password_txt;
	public string account;
	public string password;

	/// <summary>
	/// A page entering moves from StartPos to TargetPos and the page leaving moves from TargetPos
	/// to -StartPos. With StartPos 800 and TargetPos 0, pages enter from 800 and exit to -800.
	/// </summary>
	public float StartPos;
	public float TargetPos;
	public PageMovie Login_Page;
	public PageMovie Register_Page;
	public PageMovie Register_fast_Page;
	public PageMovie Change_Page;
	public TextGroupControl Login_TextGroup;
	public TextGroupControl Register_TextGroup;
	public TextGroupControl Register_fast_TextGroup;
	public TextGroupControl Change_TextGroup;
	/// <summary>
	/// Slides the current page out toward -StartPos and the login page in from StartPos to
	/// TargetPos, then points the database control at the login fields and fills in the last account.
	/// </summary>
	public void showLogin_Page (PageMovie Page_Movie) {
		Page_Movie.setFadeOutPos(TargetPos,-StartPos);
		Login_Page.setFadeInPos(StartPos,TargetPos);

		LoginDatabase_Control.TextGroup = Login_TextGroup.TextGroup;
		LoginDatabase_Control.PlaceHolderGroup = Login_TextGroup.Placeholder;
		LoginDatabase_Control.getLastUser();
    }
	public void showRegister_Page (PageMovie Page_Movie) {
		Page_Movie.setFadeOutPos(TargetPos,-StartPos);
		Register_Page.setFadeInPos(StartPos,TargetPos);
		LoginDatabase_Control.TextGroup = Register_TextGroup.TextGroup;
		LoginDatabase_Control.PlaceHolderGroup = Register_TextGroup.Placeholder;
	}
	public void showRegister_fast_Page (PageMovie Page_Movie) {
		Page_Movie.setFadeOutPos(TargetPos,-StartPos);
		Register_fast_Page.setFadeInPos(StartPos,TargetPos);

		// Field 1 of the quick-register page is emptied, placeholder included, and locked before
		// the database control is pointed at this page's fields.
		Register_fast_TextGroup.Placeholder [1].text = string.Empty;
		Register_fast_TextGroup.TextGroup[1].GetComponentInParent<InputField> ().text = string.Empty;
		Register_fast_TextGroup.TextGroup [1].GetComponentInParent<InputField> ().interactable = false;
		print ("文字顯示text:" + Register_fast_TextGroup.TextGroup[1].text);

		LoginDatabase_Control.TextGroup = Register_fast_TextGroup.TextGroup;
		LoginDatabase_Control.PlaceHolderGroup = Register_fast_TextGroup.Placeholder;
	}
	public void showChange_Page (PageMovie Page_Movie) {
		Page_Movie.setFadeOutPos(TargetPos,-StartPos);
		Change_Page.setFadeInPos(StartPos,TargetPos);
		LoginDatabase_Control.TextGroup = Change_TextGroup.TextGroup;
		LoginDatabase_Control.PlaceHolderGroup = Change_TextGroup.Placeholder;
	}
	public void ChangePW () {
		StartCoroutine (LoginDatabase_Control.ChangePwd ());
	}
	public void fast_register () {
		StartCoroutine (LoginDatabase_Control.Quickregister ());
	}
	public void fast_register_click () {		
		if (CanRegister == true) {
			StartCoroutine (LoginDatabase_Control.QuickregisterClick ());
		} else {
			print ("請打勾同意");
			LoginMessage_Display.setMessage (false,16);
		}
	}
	public void register () {
		if (CanRegister == true) {
			StartCoroutine (LoginDatabase_Control.register ());
		} else {
			print ("請打勾同意");
			LoginMessage_Display.setMessage (false,16);
		}
	}
	public void Sign () {
		print ("嘗試登入");
		StartCoroutine (LoginDatabase_Control.Login());
	}
	public void FadeOutUI(){
		StartCoroutine(LoginUI_hide(0.75f));
	}
	/// <summary>
	/// Waits waitTimer seconds before hiding this GameObject and setting IsLogin; FadeOutUI passes
	/// 0.75.
	/// </summary>
	IEnumerator LoginUI_hide(float waitTimer){
		yield return new WaitForSeconds(waitTimer);
		this.gameObject.SetActive(false);
		IsLogin = true;
	}
}
