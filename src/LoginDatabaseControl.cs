using UnityEngine;
using System;
using System.Collections;
using System.Text;
using LitJson;
using UnityEngine.UI;

/// <summary>
/// The account requests of the login pages. TextGroup holds the fields of the page on screen:
/// account first, then the password (the change page: old, then new password). Results show
/// through LoginMessageDisplay: error 0 empty field, 1 unknown account, 2 wrong password,
/// 3 account taken, 4 no connection; success 0 login, 1 register, 2 password changed.
/// </summary>
public class LoginDatabaseControl : MonoBehaviour {
	public Text[] TextGroup;
	public Text[] PlaceHolderGroup;

	private LoginControl Login_Control;
	private JsonData reply;

	void Awake () {
		Login_Control = GetComponent<LoginControl> ();
	}

	void Start () {
		getLastUser ();
	}

	// A password field's Text shows mask characters, so the InputField is read.
	InputField field (int i) {
		return TextGroup [i].GetComponentInParent<InputField> ();
	}

	public void getLastUser () {
		field (0).text = PlayerPrefs.GetString ("LASTUSER");
	}

	/// <summary>
	/// Sends one operation for the account in the page's fields, signed like the game's other
	/// requests; names and passwords go as hex of their UTF-8. The answer is left in reply, which
	/// stays null after an error message.
	/// </summary>
	IEnumerator send (string op, int fields) {
		reply = null;
		for (int i = 0; i < fields; i++) {
			if (field (i).text == string.Empty) {
				Login_Control.LoginMessage_Display.setMessage (false, 0);
				yield break;
			}
		}
		WWW getTime = new WWW ("http://games.gameserver.example/timestamp/");
		yield return getTime;
		string account = hex (field (0).text);
		string url = "http://games.gameserver.example/api/YOUR_APP_ID/?" + op + "-YOUR_APP_ID-" + account + "-" + getTime.text + "-"
			+ Base64.Md5Sum (Base64.AppID + account + getTime.text);
		for (int i = 1; i < fields; i++)
			url += "-" + hex (field (i).text);
		WWW w = new WWW (url + ".html");
		yield return w;
		if (w.error != null || !w.text.StartsWith ("{")) {
			Login_Control.LoginMessage_Display.setMessage (false, 4);
			yield break;
		}
		JsonData jd = JsonMapper.ToObject (w.text);
		if (jd.ContainsKey ("error")) {
			string error = jd ["error"].ToString ();
			Login_Control.LoginMessage_Display.setMessage (false, error == "account" ? 1 : error == "password" ? 2 : error == "taken" ? 3 : 4);
			yield break;
		}
		reply = jd;
	}

	static string hex (string s) {
		return BitConverter.ToString (Encoding.UTF8.GetBytes (s)).Replace ("-", "");
	}

	public IEnumerator Login () {
		yield return StartCoroutine (send ("Login", 2));
		if (reply == null) yield break;
		Base64.saveEncrypted ("UID", reply ["UID"].ToString (), 8, 4);
		PlayerPrefs.SetString ("LASTUSER", field (0).text);
		Login_Control.LoginMessage_Display.setMessage (true, 0);
		Login_Control.FadeOutUI ();
	}

	public IEnumerator register () {
		yield return StartCoroutine (send ("Register", 2));
		if (reply == null) yield break;
		PlayerPrefs.SetString ("LASTUSER", field (0).text);
		Login_Control.LoginMessage_Display.setMessage (true, 1);
	}

	/// <summary>
	/// Fills the locked password field of the quick page with eight digits for the player.
	/// </summary>
	public IEnumerator Quickregister () {
		field (1).text = UnityEngine.Random.Range (10000000, 100000000).ToString ();
		yield break;
	}

	public IEnumerator QuickregisterClick () {
		return register ();
	}

	public IEnumerator ChangePwd () {
		yield return StartCoroutine (send ("ChangePwd", 3));
		if (reply != null)
			Login_Control.LoginMessage_Display.setMessage (true, 2);
	}
}
