/*
 * Parses the XML TextAsset once in Awake into five parallel string arrays, one per language, where
 * index i of each array holds the attributes of the i-th table row.
 */
using UnityEngine;

public class Lng_xml : MonoBehaviour {

	//從Unity把xml.text讀進去
	public TextAsset xmldata;  //檔名
	public string[] en_arr;
	public string[] tw_arr;
	public string[] cn_arr;
	public string[] jp_arr;
	public string[] kr_arr;
	void Awake () {
		readXML ( );
	}

	// Use this for initialization
	void Start () {
	
	}


	void readXML (){
		//XMLParser將讀進來的文字解析成xmlnode
		XMLParser parser = new XMLParser();
		//xmlnote是讀進來的東西
		XMLNode xmlnote = parser.Parse ( xmldata.text );

		//GetNodeList是取得資料內容，這段的意思是我現在要找ROOT底下的table的data，注意的是是用>做分隔ex: ROOT>table
		XMLNodeList tableList = xmlnote.GetNodeList ("ROOT>0>table");
		//讀的table的量不同，宣告大小

		en_arr = new string[tableList.Count];
		tw_arr =  new string[tableList.Count];
		cn_arr = new string[tableList.Count];
		jp_arr = new string[tableList.Count];
		kr_arr = new string[tableList.Count];

		// Rows are addressed by position in the path, so "ROOT>0>table>3>@en" reads the en
		// attribute of the fourth table. Using one index i across all five arrays lets LngControl
		// find a key in tw_arr and read the same row in another language.
		for (int i=0; i<tableList.Count; i++){
			string en_str = xmlnote.GetValue ("ROOT>0>table>"+i+">@en"); 
			string tw_str = xmlnote.GetValue ("ROOT>0>table>"+i+">@tw");
			string cn_str = xmlnote.GetValue ("ROOT>0>table>"+i+">@cn");
			string jp_str = xmlnote.GetValue ("ROOT>0>table>"+i+">@jp");
			string kr_str = xmlnote.GetValue ("ROOT>0>table>"+i+">@kr");
			
			en_arr[i] = en_str;
			tw_arr[i] = tw_str;
			cn_arr[i] = cn_str;
			jp_arr[i] = jp_str;
			kr_arr[i] = kr_str;
		}
	}
}
