/*
 * Runs the lead-in to the slot machine, driven each frame by the talk, click and Slots flags.
 * Awake hides the bulletin board, the machine sprites and the Goat image by setting their alpha to
 * 0, and locks SlotsUI buttons 0–3 and 5. While talk is set, a balloon image and two texts fade
 * in. CloseTalkBallon fades them out while the bulletin fades in. ShowSlots then reveals the
 * machine, enables betting and turns this component off once the fade passes 1.1. The GameManager
 * and SlotsUI used here both sit on the object named "Main Camera".
 */
using UnityEngine;
using UnityEngine.UI;


public class GoPlaySlots : MonoBehaviour {

	public GameObject SlotsMachine;
	public Button Goat;
	public GameObject BetBtn;
	public GameObject SlotsBlocker;
	public GameObject Bulletins;
	/// <summary>
	/// Awake dims this to alpha 0.2, and the Slots stage raises it to 0.5.
	/// </summary>
	SpriteRenderer Black_Bg;
	private SpriteRenderer[] SlotsSprite;
	private GameManager GM;
	private Image[] BulletinImgs;
	public bool click;
	public bool talk;
	public bool Slots;
	private SlotsUI SUI;
	/// <summary>
	/// Alpha shared by the balloon image and both texts. It starts at 0.1, so the fade-in never
	/// starts fully transparent.
	/// </summary>
	private float talk_vis = 0.1f;
	/// <summary>
	/// Alpha for fading the balloon image out. It is held at 1 for as long as talk is set.
	/// </summary>
	private float talk_invis = 1;
	private float slots_vis = 0.1f;
	/// <summary>
	/// One accumulator for every bulletin image and text, with no upper clamp.
	/// </summary>
	private float bulletin_vis = 0.1f;
	public Mask mask;
	public Slider slider;
	private Text[] BulletinText;
	private Text[] Push_Text;

	void Awake()
	{
		// GameObject.Find returns null when no object has this name, and GetComponent then throws
		// a NullReferenceException.
		GM = GameObject.Find ("Main Camera").GetComponent<GameManager> ();
		SlotsSprite = SlotsMachine.GetComponentsInChildren<SpriteRenderer> ();
		BulletinImgs = Bulletins.GetComponentsInChildren<Image> ();
		SUI = GameObject.Find ("Main Camera").GetComponent<SlotsUI> ();
		Black_Bg = GameObject.Find ("BackGround/Black_bg").GetComponent<SpriteRenderer>();
		Black_Bg.color = new Color (1, 1, 1, .2f); 
		BetBtn.gameObject.SetActive (false);
		BulletinText = Bulletins.GetComponentsInChildren<Text> ();
		// Update indexes entries 0 and 1, so this object needs at least two Text children.
		Push_Text = GetComponentsInChildren<Text> ();
		mask.enabled = false;

		for(int i = 0; i < BulletinText.Length; i ++)
		{
			BulletinText[i].color = new Color (BulletinText[i].color.r,BulletinText[i].color.g,BulletinText[i].color.b, 0);
		}
		for(int i = 0; i < BulletinImgs.Length; i ++)
		{
			BulletinImgs[i].color = new Color (BulletinImgs[i].color.r,BulletinImgs[i].color.g,BulletinImgs[i].color.b, 0);
		}
		SlotsBlocker.SetActive (false);
		for(int i = 0 ; i < SlotsSprite.Length; i ++)
		{
			SlotsSprite[i].color = new Color (1, 1, 1, 0);
		}
		Goat.GetComponentInChildren<Image> ().color = new Color (1, 1, 1, 0);
		mask.enabled = false;
		// This is the first Image in this object or its children, and it is the balloon image that
		// Update fades.
		GetComponentInChildren<Image> ().enabled = true;
		Push_Text [0].color = new Color (Push_Text[0].color.r, Push_Text[0].color.g,Push_Text[0].color.b, 0);
		Push_Text [1].color = new Color (Push_Text[1].color.r, Push_Text[1].color.g,Push_Text[1].color.b, 0);
		click = false;
		talk = true;
		Slots = false;

		// Buttons 0–3 are unlocked by the Slots stage and button 5 by the bulletin fade-in.
		SUI.Btn [0].interactable = false;
		SUI.Btn [1].interactable = false;
		SUI.Btn [2].interactable = false;
		SUI.Btn [3].interactable = false;
		SUI.Btn [5].interactable = false;
	}

	void Start ()
	{
		GetComponentInChildren<Image>().color = new Color(1,1,1,0);
	}

	void Update () 
	{
		if(talk == true)
		{
			// talk_vis is raised three times per frame, once per element. At 60 fps each step adds
			// about 0.015, so it climbs about 0.045 a frame and reaches 1 from 0.1 in roughly 20
			// frames before the clamp.
			GetComponentInChildren<Image>().color = new Color(1, 1, 1, talk_vis += 0.9f * Time.deltaTime);
			Push_Text[0].color = new Color (Push_Text[0].color.r, Push_Text[0].color.g,Push_Text[0].color.b,talk_vis += 0.9f * Time.deltaTime);
			Push_Text[1].color = new Color (Push_Text[1].color.r, Push_Text[1].color.g,Push_Text[1].color.b,talk_vis += 0.9f * Time.deltaTime);
			if(talk_vis > 1)
			{
				talk_vis = 1;
			}
			talk_invis = 1;
		}
		else if(click == true)
		{
			// The image fades on talk_invis and drops from 1 to 0 in about 1.1 s at 0.9 per
			// second. Clearing click there also ends the bulletin fade below.
			GetComponentInChildren<Image>().color = new Color(1,1,1,talk_invis -= 0.9f * Time.deltaTime);
			Push_Text[0].color = new Color (Push_Text[0].color.r, Push_Text[0].color.g,Push_Text[0].color.b,talk_vis -= 0.9f * Time.deltaTime);
			Push_Text[1].color = new Color (Push_Text[1].color.r, Push_Text[1].color.g,Push_Text[1].color.b,talk_vis -= 0.9f * Time.deltaTime);
			if(talk_invis < 0)
			{
				talk_invis = 0;
				click = false;
			}
		}
		// This runs in the same frames as the balloon fade-out, so the bulletin only brightens
		// while click is still set.
		if(click == true) 
		{
			mask.enabled = true;
			for(int i = 0; i < BulletinImgs.Length; i ++)
			{
				// bulletin_vis is shared and bumped once per image and text every frame, so more
				// elements make the board fade in faster.
				BulletinImgs[i].color = new Color (BulletinImgs[i].color.r,BulletinImgs[i].color.g,BulletinImgs[i].color.b, bulletin_vis += 0.3f * Time.deltaTime);
				// Button 5 is only enabled if the bulletin has at least one Image.
				SUI.Btn [5].interactable = true;
			}
			for(int i = 0; i < BulletinText.Length; i ++)
			{
				BulletinText[i].color = new Color (BulletinText[i].color.r,BulletinText[i].color.g,BulletinText[i].color.b, bulletin_vis += 0.3f * Time.deltaTime);
			}
		}
		if(Slots == true)
		{
			Black_Bg.color =new Color (1, 1, 1, 0.5f);
			Bulletins.gameObject.SetActive (false);
			for(int i = 0 ; i < SlotsSprite.Length; i ++)
			{
				// slots_vis is shared with the Goat image, which adds 0.9·deltaTime per frame.
				// Once it passes 1.1 the component disables itself. The break only leaves the
				// loop, so the rest of this block still runs for this last frame.
				SlotsSprite[i].color = new Color (1, 1, 1, slots_vis += 0.001f  * Time.deltaTime);
				if(slots_vis > 1.1f)
				{
					this.enabled = false;
					break;
				}
			}
			// These calls repeat every frame until the component disables itself.
			GM.setBetMoney ();
			BetBtn.gameObject.SetActive (true);
			Goat.GetComponentInChildren<Image> ().color = new Color (1, 1, 1, slots_vis += 0.9f  * Time.deltaTime);
			mask.gameObject.SetActive (false);
			slider.gameObject.SetActive (false);

			SUI.Btn [0].interactable = true;
			SUI.Btn [1].interactable = true;
			SUI.Btn [2].interactable = true;
			SUI.Btn [3].interactable = true;
			SlotsBlocker.SetActive (true);
		}
	}

	public void CloseTalkBallon()
	{
		// Clearing talk and setting click switches Update from the fade-in to the fade-out and
		// starts the bulletin fade-in.
		click = true;
		talk = false;
	}

	public void ShowSlots()
	{
		// The Slots block does not check talk or click, so it runs whatever stage the balloon is
		// at.
		Slots = true;
	}
}
