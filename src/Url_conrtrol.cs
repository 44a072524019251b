using UnityEngine;
using UnityEngine.UI;

public class Url_conrtrol : MonoBehaviour {
private Text TextObj;
	// Use this for initialization
	void Start () {
	// Cached once, so the Text component must sit on this same object before Start runs.
	TextObj	= GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
	if(transform.position.x<0)
	{
	   TextObj.color=Color.red;
	}
	}
	  public void OpenUrl()
	{
	 // Opens the policy page in the system browser.
	 Application.OpenURL("http://studio.example/policy.asp");
     print("連結中");
	}
}
