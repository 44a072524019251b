/*
 * Translates UI Text labels from the tw_arr column of Lng_xml into the column chosen by the
 * device's system language. Awake sets the language index and finds Lng_xml, plus BlacksmithSys
 * when the scene is MainUI. Other scenes translate once from Start. MainUI translates whenever
 * BlacksmithSys sets isLoadingDone, which Update then clears.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Collections.Generic;

public class LngControl : MonoBehaviour {

	public Lng_xml LngXml;
	public Font Ch_Font;
	/// <summary>
	/// Set by LngDetect: 0 English, 1 traditional Chinese (text left as is), 2 simplified Chinese,
	/// 3 Japanese, 4 Korean.
	/// </summary>
	int index = 0;
	public GameObject[] TargetGroup;
	[System.Serializable]public class TextClass
	{
		public Text[] Text_arr;
	}
	public TextClass[] TextGroup;
	BlacksmithSys BS;
	// Use this for initialization
	void Awake () {
		LngDetect ();
		GetXML ();
		if (Application.loadedLevelName == "MainUI") {
			BS = GameObject.Find("UGUI/Blacksmith").GetComponent<BlacksmithSys>();
		}
	}
	void Start () {
		if (index != 1) {
						if (Application.loadedLevelName != "MainUI") {
								StartCoroutine (LngTranslation ());										
						}
				}
	}
	IEnumerator LngTranslation () {
		yield return new WaitForSeconds(0.1f);
		for ( int i = 0; i < TextGroup.Length; i ++ ) {
			for ( int k = 0; k < TextGroup[i].Text_arr.Length; k++ ) {
				TextGroup[i].Text_arr[k].text = Lng_translation(TextGroup[i].Text_arr[k].text);
				if ( index == 2 ) {
					TextGroup[i].Text_arr[k].font = Ch_Font;
				}
			}
		}
	}
	void Update () {
		if (Application.loadedLevelName == "MainUI") {
			if (BS.isLoadingDone == true) {
				StartCoroutine (LngTranslation ());
				BS.isLoadingDone = false;
			}
		}
	}
	void GetXML () {
		LngXml = GameObject.Find("LNG_Xml").GetComponent<Lng_xml>();
	}
	/// <summary>
	/// Looks Text up as a key in tw_arr and returns the same row of the selected column. For
	/// example, with tw_arr {"a","b"}, en_arr {"x","y"} and index 0, "b" matches row 1 and gives
	/// "y". Text with no matching row comes back unchanged.
	/// </summary>
	public string Lng_translation ( string Text ) {
		var Lng_Array = LngXml.tw_arr.Where( x => x == Text).OrderByDescending( x => x);
		foreach( var match_Lng in Lng_Array )
		{
			for ( int i = 0; i < LngXml.tw_arr.Length; i++ ) {
				if ( LngXml.tw_arr[i] == match_Lng ) {
					switch( index ) {
					case 0:
						return LngXml.en_arr[i];
					case 1:
						// This only leaves the switch, so the loop runs on and the method ends by
						// returning Text untranslated.
						break;
					case 2:
						return LngXml.cn_arr[i];
					case 3:
						return LngXml.jp_arr[i];
					case 4:
						return LngXml.kr_arr[i];
					}

				}
			}
		}
		return Text;
	}
	void LngDetect () {
		switch( Application.systemLanguage )
		{
		case SystemLanguage.ChineseSimplified:
			index = 2;
			break;
		case SystemLanguage.ChineseTraditional:
		case SystemLanguage.Chinese:
			index = 1;
			break;
		case SystemLanguage.Japanese:
			index = 3;
			break;
		case SystemLanguage.Korean:
			index = 4;
			break;
		default:
			index = 0 ;
			break;
		}
	}
}
