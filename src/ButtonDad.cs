/*
 * Opens and closes the menu popouts of the main screen by growing the chosen popout's scale from
 * zero to one, and shrinking it back, over successive frames. Each entry method picks a popout
 * index and locks button clicking through GlobalTransmitter. Character and category popouts start
 * growing at once. Shop and blacksmith first ask FocusOn to move the camera and set waitForCamera,
 * and Update starts the grow once FocusOn is disabled. Clicking and building entering are
 * re-enabled and the mask hidden only when a shrink reaches zero.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ButtonDad : MonoBehaviour {
	private GlobalTransmitter GT;
	private FocusOn focusOn_S;

	private Image UIMask;

	/// <summary>
	/// Index into popouts for the popout being animated, and -1 while none is open; Update indexes
	/// popouts only while enableScale or enableClose is set.
	/// </summary>
	private int popoutIndex=-1;
	public GameObject[] popouts;
	public Button[] closeBtns;

	/// <summary>
	/// The flags drive Update's state machine. enableScale grows the current popout, enableClose
	/// shrinks it, and waitForCamera waits for the camera to stop first.
	/// </summary>
	private bool enableScale=false,enableClose=false,waitForCamera=false;
	//0:char,1:shop,2:blacksmith


	private AudioManager AM;

	private void Awake () {
		focusOn_S=GameObject.Find("Main Camera").GetComponent<FocusOn>();
		UIMask=GameObject.Find("UGUI/UIMask").GetComponent<Image>();
		GT=GameObject.Find("GlobalTransmitter").GetComponent<GlobalTransmitter>();
		AM=GameObject.Find("AudioSource").GetComponent<AudioManager>();
	}

	private void Start () {

	}

	private void Update () {
		if(enableScale){
			// Lerp with factor 0.3 closes 30% of the remaining gap each frame: from zero the x
			// scale goes 0.3, 0.51, 0.657 and passes 0.99 on the thirteenth frame, where it is
			// snapped to exactly one.
			popouts[popoutIndex].transform.localScale=
				Vector3.Lerp(popouts[popoutIndex].transform.localScale,
				            Vector3.one,
				            0.3f);
			if(popouts[popoutIndex].transform.localScale.x>=0.99f){
				popouts[popoutIndex].transform.localScale=Vector3.one;
				enableScale=false;
				// Building entering is turned off only once the popout is fully open; button
				// clicking stays locked from the entry method until the shrink finishes.
				GT.setEnableBuildingEntering(false,gameObject.name);
				for(int i=0;i<closeBtns.Length;i++)
					closeBtns[i].enabled=true;
				waitForCamera=false;//確定不再計算interpolation
			}
		}
		// Shrinks the same way toward zero: from one it reaches 0.01 or below on the thirteenth
		// frame, and the close buttons stay disabled throughout.
		if(enableClose){
			popouts[popoutIndex].transform.localScale=
				Vector3.Lerp(popouts[popoutIndex].transform.localScale,
				             Vector3.zero,
				             0.3f);
			//should disable all of closeBtns
			for(int i=0;i<closeBtns.Length;i++)
				if(closeBtns[i].enabled==true)
					closeBtns[i].enabled=false;
			if(popouts[popoutIndex].transform.localScale.x<=0.01f){
				popouts[popoutIndex].transform.localScale=Vector3.zero;
				enableClose=false;
				// Resetting to -1 means any later frame that indexes popouts without a new enter
				// call would throw. Button clicking comes back only now, so no enter call can
				// take the popout over while it is still shrinking.
				popoutIndex=-1;
				GT.setEnableButtonClicking(true,"ButtonDad.closeMenu");
				GT.setEnableBuildingEntering(true,gameObject.name);
				UIMask.enabled=false;
				waitForCamera=false;//確定不再計算interpolation
			}
		}
		// waitForCamera is cleared only when the grow completes, so while FocusOn is disabled a
		// zero-second WaitAndEnableScale is started every frame until then.
		if(waitForCamera){
			if(focusOn_S.enabled==false){
				StartCoroutine(WaitAndEnableScale(0f));
			}
		}
	}

	/// <summary>
	/// Cancels any grow in progress and starts the shrink; the popout index is kept until the
	/// shrink ends.
	/// </summary>
	public void closeMenu(){
		enableScale=false;
		enableClose=true;

		AM.SEPlayOneShot(90);
	}

	public void enterChar(){
		// Character and category open without a camera move, so they enable the mask and start the
		// grow here instead of through WaitAndEnableScale.
		if(GT.getEnableButtonClicking()){
			AM.SEPlayOneShot(98);

			GT.setEnableButtonClicking(false,"ButtonDad.enterChar()");
			print("enter Character");
			UIMask.enabled=true;
			popoutIndex=0;
			popouts[popoutIndex].transform.localScale=Vector3.zero;
			enableScale=true;
		}else
			print("EnableBuildingEntering is false");
	}
	public void enterBlacksmith(){
		if(GT.getEnableButtonClicking()){
			AM.SEPlayOneShot(83);

			GT.setEnableButtonClicking(false,"ButtonDad.enterBlacksmith()");
			print("enter Blacksmith");
			popoutIndex=2;
			// Camera destination 1 for the blacksmith; the popout sits at scale zero until Update
			// sees FocusOn disabled, and refreshCurWep runs before it opens.
			focusOn_S.setDesAndMoveAndPopout(1,popoutIndex);
			popouts[popoutIndex].transform.localScale=Vector3.zero;
			popouts[popoutIndex].GetComponent<BlacksmithSys>().refreshCurWep(gameObject.name);
			if(waitForCamera==false){
				waitForCamera=true;
			}
		}else
			print("EnableBuildingEntering is false");
	}
	public void enterShop(){
		if(GT.getEnableButtonClicking()){
			AM.SEPlayOneShot(97);

			GT.setEnableButtonClicking(false,"ButtonDad.enterShop()");
			print("enter Shop");
			popoutIndex=1;
			focusOn_S.setDesAndMoveAndPopout(0,popoutIndex);
			popouts[popoutIndex].transform.localScale=Vector3.zero;
			if(waitForCamera==false){
				waitForCamera=true;
			}
		}else
			print("EnableBuildingEntering is false");
	}
	
	/// <summary>
	/// Bar and infinite level only move the camera and, unlike the popout entries, neither check
	/// nor lock button clicking.
	/// </summary>
	public void enterBar(){
		AM.SEPlayOneShot(82);

		print("enter Bar");
		focusOn_S.setDesAndMove(2);
	}
	public void enterCategory(){
		if(GT.getEnableButtonClicking()){
			AM.SEPlayOneShot(81);

			GT.setEnableButtonClicking(false,"ButtonDad.enterCategory()");
			print("enter Category");
			UIMask.enabled=true;
			popoutIndex=3;
			popouts[popoutIndex].transform.localScale=Vector3.zero;
			enableScale=true;
		}else
			print("EnableBuildingEntering is false");
	}
	public void enterInfiniteLevel(){
		AM.SEPlayOneShot(99);

		print("enter InfiniteLevel");
		focusOn_S.setDesAndMove(3);
	}

	public void enterSetup(){

	}

	IEnumerator WaitAndEnableScale(float waitTime){
		yield return new WaitForSeconds(waitTime);
		UIMask.enabled=true;
		enableScale=true;
	}

	/// <summary>
	/// Opens a popout by index directly, dropping any shrink in progress, and hides the banner; the
	/// index is not checked against popouts.
	/// </summary>
	public void popoutMenu(int _popoutIndex){
		UIMask.enabled=true;
		popoutIndex=_popoutIndex;
		enableScale=true;
		enableClose=false;
		GameObject.Find("UGUI").GetComponent<AdmobController>().hideBanner();
	}
}
