/*
 * Shows a translated message over two background images, then after a delay fades the text and
 * backgrounds toward transparent and hides itself. DisplayMsg activates the object and starts each
 * cycle, and Update drives the fade frame by frame. Start hides the object, so it stays hidden
 * until DisplayMsg is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bar_Message_Display : MonoBehaviour {

	public LngControl Lng_Control;

	private bool enableFading;
	private float fadeCoe;
	private float timer = 0.0f;
	private float exceededTime;
	
    private Image[] bgs = new Image[2];
    private Text Msg;
	
	private Vector4 transparent= new Vector4 (1f,1f,1f,0);
    
	void Awake(){
        for (int i = 0; i < 2; i++)
        {
            bgs[i] = GameObject.Find("Canvas/Message/BG/" + i).GetComponent<Image>();
        }
        Msg = GameObject.Find("Canvas/Message/Text").GetComponent<Text>();
	}
    void Start () {
		gameObject.SetActive(false);
	}
	
	void Update () {
		if(enableFading)
		{
			timer += Time.deltaTime;
			
			if(timer >= exceededTime){
				// Each frame, the Lerp closes the fraction fadeCoe of the remaining gap, so with
				// 0.1 alpha goes 1, 0.9, 0.81 and so on, nearing zero without reaching it. That is
				// why the check below uses 0.05.
				Msg.color = Vector4.Lerp(Msg.color,transparent,fadeCoe);
                bgs[0].color = Vector4.Lerp(bgs[0].color, transparent, fadeCoe);
                bgs[1].color = Vector4.Lerp(bgs[1].color, transparent, fadeCoe);
				
				//開始逐漸消失
				if(  Msg.color.a <= 0.05f  ){
					
					//消失條件達成，重置並且隱藏
                    Msg.color = bgs[0].color = bgs[1].color = transparent;
					enableFading =false;
					timer=0;
					gameObject.SetActive(false);
				}
			}

		}
	}
	
	public void DisplayMsg(string msg, float displayTime, float _fadeCoe)
	{
		gameObject.SetActive(true);
		enableFading = true;
		exceededTime = displayTime;
		timer=0;
		Msg.text = Lng_Control.Lng_translation(msg);

		fadeCoe = _fadeCoe;
		Msg.color = bgs[0].color = bgs[1].color = Vector4.one;
	}


}
