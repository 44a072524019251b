/*
 * Drives one shared item description window. Each DisplayDescription overload fills the window's
 * image, name and translated description, then opens it through PopoutScale and plays a sound. The
 * longer overload can also black out the image and sets a coloured highlight line. Update closes
 * the window on a left click while it is more than half scaled.
 */
using UnityEngine;
using UnityEngine.UI;

public class Description : MonoBehaviour {
	public LngControl Lng_Control;

	private Image ItemImg;
	private Text NameText;
	private Text DesText;
	private Text HighlightText;

	private PopoutScale selfPopout;
	private AudioManager AM;

	private void Awake () {
		ItemImg=GameObject.Find("UGUI/Description/Window/ItemSlot/Item").GetComponent<Image>();
		NameText=GameObject.Find("UGUI/Description/Window/NameText").GetComponent<Text>();
		DesText=GameObject.Find("UGUI/Description/Window/Description").GetComponent<Text>();
		HighlightText=GameObject.Find("UGUI/Description/Window/HighlightDes").GetComponent<Text>();
		selfPopout=GetComponent<PopoutScale>();
		AM=GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}

	private void Start () {

	}

	private void Update () {
		// A click anywhere counts, not only on the window; the 0.5 threshold means a window still
		// small, such as one mid-shrink, is not closed again.
		if(Input.GetMouseButtonDown(0)){
			if(transform.localScale.x>0.5f){
				selfPopout.closePopout(gameObject.name);
				AM.SEPlayOneShot((int)SoundLib.sound.Cancel);
			}
		}
	}

	public void DisplayDescription(Sprite _ItemImage, string _Name, string _Des, Vector3 _rotation){
		ItemImg.overrideSprite=_ItemImage;
		// Vector4.one converts to opaque white, clearing any black mask left by the other
		// overload; HighlightText is not touched, so it keeps what the last highlight call set.
		ItemImg.color=Vector4.one;
		ItemImg.transform.rotation=Quaternion.Euler(_rotation);
		NameText.text=_Name;
		// Only the description goes through translation; the name is shown as passed.
		DesText.text=Lng_Control.Lng_translation(_Des);
		print("_Des: "+_Des);
		selfPopout.enablePopout(gameObject.name);

		AM.SEPlayOneShot(88);
	}

	public void DisplayDescription(Sprite _ItemImage, bool maskItemImage,string _Name, string _Des,string HighlightDes,Vector4 des_color, Vector3 _rotation){
		ItemImg.overrideSprite=_ItemImage;
		// A masked item is drawn as a black silhouette: RGB zero with alpha one, so its outline
		// shows but none of its colours.
		if(maskItemImage==true)
			ItemImg.color=new Vector4(0f,0f,0f,1f);
		else
			ItemImg.color=Vector4.one;
		ItemImg.transform.rotation=Quaternion.Euler(_rotation);
		NameText.text=_Name;
		DesText.text=Lng_Control.Lng_translation(_Des);
		print("_Des: "+_Des);
		HighlightText.text=HighlightDes;
		HighlightText.color=des_color;
		selfPopout.enablePopout(gameObject.name);

		AM.SEPlayOneShot(88);
	}
}
