/*
 * Shows one randomly chosen tutorial sprite with its caption in the device language. Awake parses
 * the XML asset into one TutorialClass per table row. Start maps the system language to a column
 * index, then activates a random sprite and shows the caption from the row with the same index.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public TextAsset xmlData;
	public GameObject[] sprites;
	public TextMesh TM;

	private TutorialClass[] TC;

	class TutorialClass{
		public int no;
		public string en,tw,cn,jp,kr;

		/// <summary>
		/// Index order is 0 en, 1 tw, 2 cn, 3 jp, 4 kr; any other index returns the English text.
		/// </summary>
		public string getString(int _index){
			switch(_index){
			case 0:
				return en;
			case 1:
				return tw;
			case 2:
				return cn;
			case 3:
				return jp;
			case 4:
				return kr;
			}
			return en;
		}
	}

	private void Awake(){
		// TC is sized by sprites, so the table needs exactly that many rows: more overflows the
		// array, and fewer leaves nulls that Start may pick.
		TC=new TutorialClass[sprites.Length];
		readXML();
	}

	// Use this for initialization
	private void Start () {
		int _Lng_index=-1;
		switch(Application.systemLanguage){
		case SystemLanguage.ChineseSimplified:
			_Lng_index=2;
			break;
		case SystemLanguage.ChineseTraditional:
		case SystemLanguage.Chinese:
			_Lng_index=1;
			break;
		case SystemLanguage.Japanese:
			_Lng_index=3;
			break;
		case SystemLanguage.Korean:
			_Lng_index=4;
			break;
		default:
			_Lng_index=0;
			break;
		}
		// Integer Random.Range excludes the maximum, so the index runs from 0 to sprites.Length -
		// 1.
		int _index=Random.Range(0,sprites.Length);
		sprites[_index].SetActive(true);
		TM.text=TC[_index].getString(_Lng_index);
	}
	
	// Update is called once per frame
	private void Update () {
	
	}

	private void readXML(){
		XMLParser xml = new XMLParser();
		XMLNode node = xml.Parse(xmlData.text);
		XMLNodeList nodeList;
		
		nodeList=node.GetNodeList("ROOT>0>table");
		for(int i=0;i<nodeList.Count;i++){
			string no=node.GetValue("ROOT>0>table>"+i+">@no");
			string en=node.GetValue("ROOT>0>table>"+i+">@en");
			string tw=node.GetValue("ROOT>0>table>"+i+">@tw");
			string cn=node.GetValue("ROOT>0>table>"+i+">@cn");
			string jp=node.GetValue("ROOT>0>table>"+i+">@jp");
			string kr=node.GetValue("ROOT>0>table>"+i+">@kr");
			TutorialClass _T=new TutorialClass();
			// int.Parse throws if the no attribute is not a number.
			_T.no=int.Parse(no);
			_T.en=en;
			_T.tw=tw;
			_T.cn=cn;
			_T.jp=jp;
			_T.kr=kr;
			TC[i]=_T;
		}
	}
}
