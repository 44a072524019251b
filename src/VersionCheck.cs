/*
 * Asks a version service for the latest version and compares it, part by part, with
 * Application.version. It then either hides itself or blocks the player with an update message
 * that opens the store page. While waiting for the reply, Update animates a dotted checking text.
 * Once an update is required, the store opens after 2.5 seconds or on any click.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine.UI;

public class VersionCheck : MonoBehaviour
{
	public Text tt;
	public LngControl Lng_Control;

	private bool stillchecking = true;
	private float nextanimtime = 0.5f;
	private string checkingstr = "Version checking..";
	private string[] points = new string[] { ".", "..", "...", "...." };
	private bool forcetoupdate = false;
	private float timer = 0;
	private int counter = 0;

	IEnumerator Start()
	{

		WWW verchk = new WWW("http://games.example/api/version/");
		yield return verchk;

		// Without an answer nothing can be compared: the check gives way, and the login tells of
		// the lost connection.
		if (verchk.error != null || !verchk.text.StartsWith ("{")) {
			Debug.Log ("Version check failed: " + verchk.error);
			this.gameObject.SetActive (false);
			yield break;
		}
		JsonData json = JsonMapper.ToObject (@verchk.text);
		string[] splitdbver = json["ver"].ToString ().Split ('.');
		string[] splitlocalver = Application.version.Split ('.');
		// Starting true means that equal versions, or a newer local version, let the player
		// through.
		bool answer = true;
		// Parts are compared as numbers from the left, and the first unequal pair decides. Remote
		// 1.2.10 against local 1.2.9 needs an update, but 1.2 against 1.3 does not. Missing local
		// parts count as 0, so remote 1.2.1 against local 1.2 needs an update.
		for (int i = 0; i < splitdbver.Length; i++) {
			int dbPart = int.Parse (splitdbver [i]);
			int localPart = i < splitlocalver.Length ? int.Parse (splitlocalver [i]) : 0;
			if (dbPart > localPart) {
				answer = false;
				break;
			}
			if (dbPart < localPart) {
				break;
			}
		}
			
		if (answer) {
			print ("same");
			this.gameObject.SetActive (false);
		} else {
			print ("not the same");
			stillchecking = false;
			// The text moves to the world origin so the update notice replaces the corner
			// animation.
			tt.gameObject.transform.position = Vector3.zero;
			tt.text = Lng_Control.Lng_translation("請更新至最新版本");
			forcetoupdate = true;
			StartCoroutine (WaitAndOpenURL (2.5f));
		}

	}

	void Update()
	{
		if (stillchecking) {
			timer += Time.deltaTime;
			if (timer >= nextanimtime) {
				tt.text = checkingstr + points [counter];
				// Cycles from one to four dots, one step every half second.
				counter = (counter + 1) % points.Length;
				timer = 0;
			}
		}
		if (forcetoupdate) {
			// Each click starts a new coroutine, so the store page opens again on every click.
			if (Input.GetMouseButtonDown (0)) {
				StartCoroutine (WaitAndOpenURL (0f));
			}
		}
	}

	IEnumerator WaitAndOpenURL(float waitTime){
		yield return new WaitForSeconds (waitTime);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.TapBrave");
	}
}
