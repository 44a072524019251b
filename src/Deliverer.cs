using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Lives across scene loads and holds the current weapon, item slots and main character stats.
/// </summary>
public class Deliverer : MonoBehaviour {

	public Vector4 CurrentWeapon;				//武器的變數
	public CharAttr MainChar;
	
	/// <summary>
	/// All ten slots start at -1 and keep it if scene 0 is the first loaded.
	/// </summary>
	public int[] itemSlots = {-1, -1, -1, -1, -1, -1, -1, -1, -1, -1}; // item list
	public ItemData[] ItemDataLists = new ItemData[22];

	public wepClass[] WC = new wepClass[31];

	void Awake(){
		DontDestroyOnLoad(gameObject);
		// Weapon and item slots are restored only outside scene index 0.
		if (Application.loadedLevel != 0) {
			CurrentWeapon = new Vector4(
				Base64.GetCurWep().relativeNo, 
				Base64.GetCurWep().level,
				Base64.GetCurWep().atk,
				Base64.GetCurWep().skill
			);
		
			itemSlots = Base64.loadAllItems ();
		}
	}

	// Use this for initialization
	void Start () {
		
		// Saved stats load only once NONFIRSTPLAY is 1, after a 0.1 second delay.
		if (PlayerPrefs.GetInt("NONFIRSTPLAY") == 1){
			StartCoroutine (DelLoadChar (0.1f));
			print ("-*-*-*-*not first init-*-*-*-*-*");
		}
		else {
			print ("=+=+=+first init=+=+=+=+");
		}

	}

	
	// Update is called once per frame
	void Update () {
	
	}

	public void refreshAtk(){

		// Reloading first keeps repeated calls from stacking the weapon attack onto attr[0].
		MainChar = Base64.loadChar ();

		MainChar.attr [0] += Base64.GetCurWep ().atk;


	}
	

	IEnumerator DelLoadChar(float waitTime){
		yield return new WaitForSeconds (waitTime);		// wait for loading all things
		
		MainChar = Base64.loadChar ();
		
		print ("顯示MainChar");
		MainChar.display ();

		// An attr[0] of 0 is treated as data that was never set.
		if (MainChar.attr [0] == 0) {		//first init data
			MainChar.attr [0] = 1;
			MainChar.attr [1] = 50;
			MainChar.attr [2] = 0;
			MainChar.attr [3] = 100;
			// Saved, as refreshAtk reads the hero back from storage.
			Base64.saveChar (MainChar);
		}

		refreshAtk ();

	}

}
