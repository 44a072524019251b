/*
 * Routes building taps. When GlobalTransmitter allows entry, a house number opens a ButtonDad menu
 * or a level-load confirmation and plays that house's sound effect.
 */
using UnityEngine;

public class BuildingDad : MonoBehaviour {

	private GlobalTransmitter GT;
	private ButtonDad buttonDad_S;
	private int[] housePortalTag = {1,2,3,4,5};
	public HouseClicked[] houses_S;
	private LoadLevelPopout LLP;
	private AudioManager AM;
	
	void Awake () {
		GT = GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
		buttonDad_S = GameObject.Find("UGUI/Buttons").GetComponent<ButtonDad>();
		LLP = GameObject.Find("UGUI/LoadLevelPopout").GetComponent<LoadLevelPopout>();
		AM = GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}
	
	void Start () {
		
	}

	void Update () {
		
	}

	public void enterHouse(int _house_no){
		if(GT.getEnableBuildingEntering()){
			print("enter house:"+_house_no);
			// Houses 0 and 1 open menus 1 and 2, and houses 2 and 3 ask to load levels 2 and 3.
			// Any other number does nothing.
			switch(_house_no){
				case 0:
					buttonDad_S.popoutMenu(1);
					AM.SEPlayOneShot(97);
				break;
				case 1:
					buttonDad_S.popoutMenu(2);
					AM.SEPlayOneShot(83);
				break;
				case 2:
					LLP.popoutConfirm(2);
					AM.SEPlayOneShot(82);
				break;
				case 3:
					LLP.popoutConfirm(3);
					AM.SEPlayOneShot(99);
				break;
			}
		}else{
			print("enableBuildingEntering is false");
		}
	}

	/// <summary>
	/// Index 0 gives 1, up to index 4, which gives 5; any other index throws
	/// IndexOutOfRangeException.
	/// </summary>
	public int getHousePortalTag(int _house_no){
		return housePortalTag[_house_no];
	}

}
