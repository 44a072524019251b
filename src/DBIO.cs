using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The account on the game server. Each request is signed like the others: the server's time,
/// then MD5 of AppID, uid and that time. Weapons go as "relNo l level l atk l skill", the owned
/// ones joined by '_'; the hero as "charNo l atkLv l hpLv l ccLv l cdLv".
/// </summary>
public static class DBIO {
	public static bool succeeded;
	public static bool errorDetected;

	const string Server = "http://games.example/";

	static string request (string op, WWW time, params object[] args) {
		string uid = Base64.DecryptedToString ("UID", 8, 4);
		string url = Server + "api/entolh/?" + op + "-entolh-" + uid + "-" + time.text + "-" + Base64.Md5Sum (Base64.AppID + uid + time.text);
		foreach (object a in args)
			url += "-" + a;
		return url + ".html";
	}

	// The server's answer, or null when the request failed or the server refused it.
	static JsonData answer (WWW w) {
		if (w.error != null || !w.text.StartsWith ("{")) {
			Debug.LogError ("DBIO: " + w.error + " " + w.text);
			return null;
		}
		JsonData jd = JsonMapper.ToObject (w.text);
		if (jd.ContainsKey ("error")) {
			Debug.LogError ("DBIO: " + jd ["error"]);
			return null;
		}
		return jd;
	}

	// The answer of the last request that send made, null after an error.
	static JsonData reply;

	static IEnumerator send (string op, params object[] args) {
		WWW time = new WWW (Server + "timestamp/");
		yield return time;
		WWW w = new WWW (request (op, time, args));
		yield return w;
		reply = answer (w);
	}

	static string weapon (WeaponInStash w) {
		return w.relativeNo + "l" + w.level + "l" + w.atk + "l" + w.skill;
	}

	static string ownedWeapons () {
		List<string> weps = new List<string> ();
		foreach (Vector4 v in Base64.GetWeapon ())
			weps.Add (v.x + "l" + v.y + "l" + v.z + "l" + v.w);
		return string.Join ("_", weps.ToArray ());
	}

	static string hero () {
		CharAttr ca = Base64.loadChar ();
		return ca.charNo + "l" + ca.attrLevel [0] + "l" + ca.attrLevel [1] + "l" + ca.attrLevel [2] + "l" + ca.attrLevel [3];
	}

	/// <summary>
	/// Uploads the whole account; succeeded and errorDetected tell how it went.
	/// </summary>
	public static IEnumerator dbAcc () {
		succeeded = false;
		yield return send ("SaveAcc", Base64.consumeGold (-1), Base64.consumeCrystal (-1), weapon (Base64.GetCurWep ()),
			ownedWeapons (), Base64.loadDecrypted ("SCROLL", 6, 27), hero ());
		succeeded = reply != null;
		errorDetected = !succeeded;
	}

	public static IEnumerator dbGold () {
		return send ("SaveGold", Base64.consumeGold (-1));
	}

	public static IEnumerator dbCrystal () {
		return send ("SaveCrystal", Base64.consumeCrystal (-1));
	}

	public static IEnumerator dbCurWep () {
		return send ("SaveCWeapon", weapon (Base64.GetCurWep ()));
	}

	public static IEnumerator dbOwnedWep () {
		return send ("SaveOWeapon", ownedWeapons ());
	}

	public static IEnumerator dbLoginTimes (int n) {
		return send ("SaveLoginTimes", n);
	}

	public static IEnumerator dbPunish (string uid) {
		return send ("Punish", uid);
	}

	/// <summary>
	/// Replaces the local stash with the weapons the server keeps.
	/// </summary>
	public static IEnumerator getOWepViaDb () {
		yield return send ("MemberInfo");
		JsonData jd = reply;
		if (jd == null) yield break;
		List<WeaponInStash> weps = new List<WeaponInStash> ();
		foreach (string s in jd ["OWeapon"].ToString ().Split (new char[] {'_'}, System.StringSplitOptions.RemoveEmptyEntries)) {
			string[] f = s.Split ('l');
			WeaponInStash wis = new WeaponInStash (int.Parse (f [0]), string.Empty, 0, int.Parse (f [2]), int.Parse (f [3]));
			wis.level = int.Parse (f [1]);
			weps.Add (wis);
		}
		Base64.SaveAllWeapons (weps);
	}

	public static IEnumerator getScrollViaDb () {
		yield return send ("MemberInfo");
		if (reply != null)
			Base64.saveEncrypted ("SCROLL", int.Parse (reply ["Scroll"].ToString ()), 6, 27);
	}
}
