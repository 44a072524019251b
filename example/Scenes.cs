using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code with what their scripts look up, the inspector fields they use and
/// each button pointed at its handler.
/// </summary>
public static class Scenes {

	public static readonly string[] Names = { "Start", "MainUI", "Bar", "Tower", "Loading", "Choose" };

	/// <summary>Blank placeholder assets, as many as the scripts index, for Resources.LoadAll.</summary>
	public static void RegisterAssets () {
		Host.Register ("Audio", Blank<AudioClip> ("Audio", 103));
		Host.Register ("weapon", Blank<Sprite> ("weapon", 31));
		Host.Register ("merchandize", Blank<Sprite> ("merchandize", 22));
		Host.Register ("currencies", Blank<Sprite> ("currencies", 3));
		foreach (string num in new string[] { "Num_White", "Num_Green", "Num_Red", "Num_Orange" }) {
			Host.Register (num, Blank<Sprite> (num, 10));
		}
	}

	static UnityEngine.Object[] Blank<T> (string name, int count) where T : UnityEngine.Object, new() {
		UnityEngine.Object[] list = new UnityEngine.Object[count];
		for (int i = 0; i < count; i++) {
			list [i] = new T { name = name + "_" + i };
		}
		return list;
	}

	public static void Build (int n) {
		Console.WriteLine ("scene " + n + " " + Names [n]);
		switch (n) {
		case 0:
			StartScene ();
			break;
		case 1:
			TownScene ();
			break;
		case 2:
			BarScene ();
			break;
		case 3:
			TowerScene ();
			break;
		case 4:
			LoadingScene ();
			break;
		case 5:
			ChooseScene ();
			break;
		default:
			Shared ();
			break;
		}
	}

	/// <summary>Makes the object at the path, and any missing parent, with the components.</summary>
	public static GameObject Make (string path, params Type[] components) {
		GameObject go = null;
		string sofar = "";
		foreach (string part in path.Split ('/')) {
			sofar += "/" + part;
			GameObject next = Host.Find (sofar);
			if (next == null) {
				next = new GameObject (part);
				if (go != null) {
					next.transform.SetParent (go.transform);
				}
			}
			go = next;
		}
		foreach (Type t in components) {
			go.AddComponent (t);
		}
		return go;
	}

	/// <summary>A TextAsset of src/Data.</summary>
	static TextAsset Data (string file) {
		return new TextAsset { name = file, text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Data", file)) };
	}

	static void Camera () {
		GameObject cam = Make ("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3 (0, 0, -10);
	}

	// Every scene has the language table and the sound manager's maker.
	static void Shared () {
		Camera ();
		Make ("LNG_Xml", typeof(Lng_xml)).GetComponent<Lng_xml> ().xmldata = Data ("Lng_xmldata.xml");
		GameObject audio = Make ("AudioMessageObj", typeof(AudioSource), typeof(AudioManager));
		AudioManager manager = audio.GetComponent<AudioManager> ();
		manager.SeObject = Make ("AudioMessageObj/SE", typeof(AudioSource));
		manager.SE = manager.SeObject.GetComponent<AudioSource> ();
		Make ("AudioCreate", typeof(AudioCreate)).GetComponent<AudioCreate> ().AudioMessageObj = Host.Prefab (audio);
	}

	// Translates the scene's labels into the device language.
	static LngControl Lng (params Text[] labels) {
		LngControl lng = Make ("Lng_Control", typeof(LngControl)).GetComponent<LngControl> ();
		lng.TextGroup = new LngControl.TextClass[] { new LngControl.TextClass { Text_arr = labels } };
		return lng;
	}

	static Text Label (string path, string text, params Type[] components) {
		Text label = Make (path, components).GetComponent<Text> () ?? Make (path, typeof(Text)).GetComponent<Text> ();
		label.text = text;
		return label;
	}

	static Button Button (string path, string text, List<Text> labels, params UnityEngine.Events.UnityAction[] calls) {
		labels.Add (Label (path, text, typeof(Text), typeof(Button)));
		Button button = Host.Find (path).GetComponent<Button> ();
		foreach (UnityEngine.Events.UnityAction call in calls) {
			button.onClick.AddListener (call);
		}
		return button;
	}

	// A login page under the login control: its fields (account first), buttons and labels.
	static TextGroupControl Page (string name, bool shown, params string[] fields) {
		string path = "Canvas/LoginControl/" + name;
		TextGroupControl group = Make (path, typeof(Image), typeof(PageMovie), typeof(TextGroupControl)).GetComponent<TextGroupControl> ();
		group.TextGroup = new Text[fields.Length];
		group.Placeholder = new Text[fields.Length];
		for (int i = 0; i < fields.Length; i++) {
			InputField input = Make (path + "/" + fields [i], typeof(Image), typeof(InputField)).GetComponent<InputField> ();
			input.textComponent = group.TextGroup [i] = Make (path + "/" + fields [i] + "/Text", typeof(Text)).GetComponent<Text> ();
			group.Placeholder [i] = Label (path + "/" + fields [i] + "/Placeholder", fields [i]);
			if (fields [i].EndsWith ("Password")) {
				input.contentType = InputField.ContentType.Password;
			}
		}
		group.gameObject.SetActive (shown);
		return group;
	}

	static void Toggle (string path, LoginControl control, List<Text> labels) {
		labels.Add (Label (path, "我同意隱私權政策", typeof(Text), typeof(Toggle)));
		Toggle agree = Host.Find (path).GetComponent<Toggle> ();
		agree.onValueChanged.AddListener (on => control.setCanRegister (agree));
	}

	// Scene 0: the start screen: version check, the four login pages, then a tap starts the game.
	static void StartScene () {
		Shared ();
		// A new member's hero goes to the tower with these stats: the Deliverer's first-init data.
		CharAttr first = new CharAttr ();
		first.init (0, "", new float[] { 1, 50, 0, 100 }, new int[4], 3, Vector2.zero);
		Deliverer del = Make ("Deliverer", typeof(Deliverer)).GetComponent<Deliverer> ();
		del.MainChar = first;
		// It also holds the item catalogue, which the tower's merchant reads before the town is seen.
		GlobalTransmitter items = new GlobalTransmitter ();
		items.ItemData_xmldata = Data ("ItemData_xmldata.xml");
		items.readItemXML ();
		del.ItemDataLists = items.ItemDataLists;
		List<Text> labels = new List<Text> ();
		GameObject policy = Make ("Canvas/Policy", typeof(Text), typeof(Button), typeof(Url_conrtrol));
		labels.Add (Label ("Canvas/Policy", "隱私權政策"));
		policy.GetComponent<Button> ().onClick.AddListener (policy.GetComponent<Url_conrtrol> ().OpenUrl);
		LngControl lng = Lng ();

		VersionCheck check = Make ("Canvas/VersionCheck", typeof(VersionCheck)).GetComponent<VersionCheck> ();
		check.tt = Make ("Canvas/VersionCheck/Text", typeof(Text)).GetComponent<Text> ();
		check.Lng_Control = lng;

		LoginMessageDisplay message = Make ("Canvas/LoginMessage", typeof(Image), typeof(LoginMessageDisplay)).GetComponent<LoginMessageDisplay> ();
		message.ImageObj = message.GetComponent<Image> ();
		message.MessageText = Make ("Canvas/LoginMessage/Text", typeof(Text)).GetComponent<Text> ();
		message.Lng = lng;
		message.MessageTime = 1.5f;
		List<string> errors = new List<string> { "請輸入帳號與密碼", "帳號不存在", "密碼錯誤", "帳號已被使用", "連線失敗" };
		while (errors.Count < 16) {
			errors.Add ("錯誤的訊息調用顯示");
		}
		errors.Add ("請勾選同意隱私權政策");
		message.errorMessageString = errors.ToArray ();
		message.successMessageString = new string[] { "登入成功", "註冊成功", "密碼修改成功" };

		LoginControl control = Make ("Canvas/LoginControl", typeof(LoginControl), typeof(LoginDatabaseControl)).GetComponent<LoginControl> ();
		control.LoginMessage_Display = message;
		control.StartPos = 20;
		control.TargetPos = 0;
		control.Login_TextGroup = Page ("Login", true, "Account", "Password");
		control.Register_TextGroup = Page ("Register", false, "Account", "Password");
		control.Register_fast_TextGroup = Page ("Quick", false, "Account", "GivenPassword");
		control.Change_TextGroup = Page ("Change", false, "Account", "OldPassword", "NewPassword");
		control.Login_Page = control.Login_TextGroup.GetComponent<PageMovie> ();
		control.Register_Page = control.Register_TextGroup.GetComponent<PageMovie> ();
		control.Register_fast_Page = control.Register_fast_TextGroup.GetComponent<PageMovie> ();
		control.Change_Page = control.Change_TextGroup.GetComponent<PageMovie> ();
		LoginDatabaseControl database = control.GetComponent<LoginDatabaseControl> ();
		database.TextGroup = control.Login_TextGroup.TextGroup;
		database.PlaceHolderGroup = control.Login_TextGroup.Placeholder;

		Button ("Canvas/LoginControl/Login/Sign", "登入", labels, control.Sign);
		Button ("Canvas/LoginControl/Login/ToRegister", "註冊", labels, () => control.showRegister_Page (control.Login_Page));
		Button ("Canvas/LoginControl/Login/ToQuick", "快速註冊", labels, () => control.showRegister_fast_Page (control.Login_Page), control.fast_register);
		Button ("Canvas/LoginControl/Login/ToChange", "修改密碼", labels, () => control.showChange_Page (control.Login_Page));
		Button ("Canvas/LoginControl/Register/Register", "註冊", labels, control.register);
		Toggle ("Canvas/LoginControl/Register/Agree", control, labels);
		Button ("Canvas/LoginControl/Quick/Register", "註冊", labels, control.fast_register_click);
		Toggle ("Canvas/LoginControl/Quick/Agree", control, labels);
		Button ("Canvas/LoginControl/Change/Change", "修改密碼", labels, control.ChangePW);
		Button ("Canvas/LoginControl/Register/Back", "返回", labels, () => control.showLogin_Page (control.Register_Page));
		Button ("Canvas/LoginControl/Quick/Back", "返回", labels, () => control.showLogin_Page (control.Register_fast_Page));
		Button ("Canvas/LoginControl/Change/Back", "返回", labels, () => control.showLogin_Page (control.Change_Page));
		lng.TextGroup [0].Text_arr = labels.ToArray ();

		Make ("StartScene", typeof(StartScene)).GetComponent<StartScene> ().Login_Control = control;
	}

	// Scene 4: the loader, with a tip and the popout that tells of a failed sync.
	static void LoadingScene () {
		Shared ();
		Make ("Loading", typeof(Loading), typeof(TextMesh));
		PopoutScale popout = Make ("Canvas/popout", typeof(Image), typeof(PopoutScale)).GetComponent<PopoutScale> ();
		popout.CloseAtStart = true;
		popout.mask = Make ("Canvas/Mask", typeof(Image)).GetComponent<Image> ();
		popout.mask.enabled = false;
		Lng (Label ("Canvas/popout/Text", "連線失敗"));
		Tutorial tutorial = Make ("Tutorial", typeof(Tutorial)).GetComponent<Tutorial> ();
		tutorial.xmlData = Data ("Tutorial_xmldata.xml");
		tutorial.TM = Make ("Tutorial/Text", typeof(TextMesh)).GetComponent<TextMesh> ();
		tutorial.sprites = new GameObject[3];
		for (int i = 0; i < tutorial.sprites.Length; i++) {
			tutorial.sprites [i] = Make ("Tutorial/Tip" + i, typeof(SpriteRenderer));
			tutorial.sprites [i].SetActive (false);
		}
	}

	// Scene 5: hero creation: two heroes to tap, their introduction, big pictures and the confirm button.
	static void ChooseScene () {
		Shared ();
		Choose choose = Make ("Choose", typeof(Choose)).GetComponent<Choose> ();
		choose.BigChars = new Sprite[] { new Sprite { name = "BigChar_0" }, new Sprite { name = "BigChar_1" } };
		string[] heroes = { "Boy", "Girl" };
		for (int i = 0; i < 2; i++) {
			GameObject hero = Make ("ChooseCanvas/" + heroes [i], typeof(BoxCollider2D), typeof(ChooseCharBtn), typeof(SkeletonAnimation), typeof(SpineController));
			hero.transform.position = new Vector3 (i == 0 ? -3 : 3, 0, -0.1f);
			hero.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 4);
			ChooseCharBtn button = hero.GetComponent<ChooseCharBtn> ();
			button.Choose_S = choose;
			button.charNo = i;
			button.SC = hero.GetComponent<SpineController> ();
			Make ("ChooseGroup/BigPics/" + i, typeof(SpriteRenderer)).transform.position = new Vector3 (i == 0 ? 10 : 20, 0, 0);
		}
		Make ("ChooseCanvas/Text", typeof(Text)).GetComponent<Text> ().enabled = false;
		Make ("ChooseGroup/Fixed/Mask", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ().enabled = false;
		// Active, since Choose finds it at Awake.
		Make ("ChooseCanvas/Button", typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (choose.LoadScene);
	}

	static Sprite[] Sprites (string name, int count) {
		return Array.ConvertAll (Blank<Sprite> (name, count), o => (Sprite)o);
	}

	// A window that grows in and out (PopoutScale), closed at start, with its own mask beside it.
	static PopoutScale Popout (string path) {
		PopoutScale popout = Make (path, typeof(Image), typeof(PopoutScale)).GetComponent<PopoutScale> ();
		popout.CloseAtStart = true;
		popout.mask = Make (path.Substring (0, path.LastIndexOf ('/')) + "/Mask", typeof(Image)).GetComponent<Image> ();
		popout.mask.enabled = false;
		return popout;
	}

	// Scene 1: the town: camera, buildings, menu buttons and their panels, the currencies, the
	// billboard, the marquee and the leave dialog.
	static void TownScene () {
		Shared ();
		GameObject cam = Host.Find ("Main Camera");
		cam.AddComponent<Rigidbody2D> ().gravityScale = 0;
		CameraMove move = cam.AddComponent<CameraMove> ();
		move.leftBoarder = -6;
		move.rightBoarder = 6;
		FocusOn focus = cam.AddComponent<FocusOn> ();
		focus.destinations = new float[] { -6, -2, 2, 6 };
		focus.enabled = false;
		// The town keeps its width on any screen.
		cam.AddComponent<TodoCameraFixedWidth> ().m_width = 160 / 9f;
		Make ("Deliverer", typeof(Deliverer));
		List<Text> labels = new List<Text> ();
		LngControl lng = Lng ();
		GlobalTransmitter gt = Make ("GlobalTransmitter", typeof(GlobalTransmitter)).GetComponent<GlobalTransmitter> ();
		gt.Lng_Control = lng;
		gt.ItemData_xmldata = Data ("ItemData_xmldata.xml");

		AdmobController admob = Make ("UGUI", typeof(AdmobController)).GetComponent<AdmobController> ();
		Make ("UGUI/LoadSceneMask", typeof(Image));
		Make ("UGUI/UIMask", typeof(Image)).GetComponent<Image> ().enabled = false;
		Bars (lng);
		admob.TopUI = Host.Find ("UGUI/TopUI");
		admob.Currencies = Host.Find ("UGUI/Currencies");
		Label ("Canvas/Billboard/Text", "");
		Marquee marquee = Make ("Canvas/Marquee", typeof(Marquee)).GetComponent<Marquee> ();
		marquee.Msgs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			marquee.Msgs [i] = Label ("Canvas/Marquee/Msg" + i + "/Text", "").transform.parent.gameObject;
			marquee.Msgs [i].transform.position = new Vector3 (i * 6.9f, 4, 0);
		}
		// The messages show only over the board, from x -5.5 to 5.5.
		HideUnderCloak cloak = marquee.gameObject.AddComponent<HideUnderCloak> ();
		cloak.CurObj = marquee.gameObject;
		cloak.hideObjs = marquee.Msgs;
		cloak.horizontalMove = true;
		cloak.xBoarder = new Vector2 (-5.5f, 5.5f);

		ButtonDad dad = Make ("UGUI/Buttons", typeof(ButtonDad)).GetComponent<ButtonDad> ();
		Button ("UGUI/Buttons/Char", "角色", labels, dad.enterChar);
		Button ("UGUI/Buttons/Shop", "商店", labels, dad.enterShop);
		Button ("UGUI/Buttons/Blacksmith", "鐵匠鋪", labels, dad.enterBlacksmith);
		Button ("UGUI/Buttons/Category", "武器圖鑑", labels, dad.enterCategory);
		Button ("UGUI/Buttons/Bar", "酒吧", labels, dad.enterBar);
		Button ("UGUI/Buttons/Tower", "無盡", labels, dad.enterInfiniteLevel);
		Make ("City/Buildings", typeof(BuildingDad));
		string[] houses = { "Shop", "Blacksmith", "Bar", "Tower" };
		for (int i = 0; i < houses.Length; i++) {
			GameObject house = Make ("City/Buildings/" + houses [i], typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(HouseClicked));
			house.transform.position = new Vector3 (focus.destinations [i], 0, 0);
			house.GetComponent<BoxCollider2D> ().size = new Vector2 (3, 3);
			house.GetComponent<HouseClicked> ().house_no = i;
		}
		LoadLevelPopout level = Make ("UGUI/LoadLevelPopout", typeof(LoadLevelPopout)).GetComponent<LoadLevelPopout> ();
		level.Lng_Control = lng;
		PopoutScale levelWindow = Popout ("UGUI/LoadLevelPopout/ConfirmWindow");
		Label ("UGUI/LoadLevelPopout/ConfirmWindow/Title", "");
		Label ("UGUI/LoadLevelPopout/ConfirmWindow/Hint", "");
		Button ("UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "確定", labels, level.enter);
		Button ("UGUI/LoadLevelPopout/ConfirmWindow/Cancel", "取消", labels, level.CancelAndRecover, () => levelWindow.closePopout ("Cancel"));
		AppleTreeDialog apple = Make ("UGUI/AppleTreeUI", typeof(AppleTreeDialog)).GetComponent<AppleTreeDialog> ();
		apple.Lng_Control = lng;
		Popout ("UGUI/AppleTreeUI/Window");
		Make ("UGUI/AppleTreeUI/Merchant", typeof(Image));
		Button ("UGUI/AppleTreeUI/Window/Close", "關閉", labels, apple.closeit);
		Button ("UGUI/AppleTree", "蘋果樹", labels, apple.popout);

		// The four panels of ButtonDad: character, shop, blacksmith, collection.
		MainCharData chr = Make ("UGUI/CharPage", typeof(MainCharData)).GetComponent<MainCharData> ();
		chr.xmldata = Data ("Char_xmldata.xml");
		chr.charSprites = Sprites ("Char", 2);
		chr.Lng_Control = lng;
		string table = "UGUI/CharPage/Window/AttrTable/";
		Label (table + "CharName", "");
		string[] stats = { "Atk", "Hp", "CC", "CD" }, upgrades = { "Atk", "Hp", "Cc", "Cd" };
		for (int i = 0; i < stats.Length; i++) {
			int stat = i;
			Label (table + "Values/" + stats [i] + "Slot/" + stats [i] + "Text", "");
			Make (table + "AddBtns/Add" + stats [i] + "Btn", typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (() => chr.addStats (stat));
			Label (table + "AddBtns/Add" + stats [i] + "Btn/Price", "");
			Make (table + "AddBtns/Add" + stats [i] + "Btn/Effect", typeof(ParticleSystem));
			Label (table + "UpgradeAmount/Upgrade" + upgrades [i], "");
		}
		Make ("UGUI/CharPage/Window/CharImage", typeof(Image));
		Button charClose = Button ("UGUI/CharPage/Window/Close", "關閉", labels, chr.closeMenu);

		Button shopClose = Shop (lng, labels);
		// The shop and the blacksmith hide the banner as they open (ButtonDad.popoutMenu); closing shows it again.
		shopClose.onClick.AddListener (dad.closeMenu);
		shopClose.onClick.AddListener (admob.ShowBanner);
		gt.prime31buy = Make ("prime31buy", typeof(PurchaseListener));

		BlacksmithSys smith = Make ("UGUI/Blacksmith", typeof(BlacksmithSys)).GetComponent<BlacksmithSys> ();
		smith.Lng_Control = lng;
		smith.xmldata = Data ("Weapon_xmldata.xml");
		smith.skillxmldata = Data ("Skill_xmldata.xml");
		string window = "UGUI/Blacksmith/Window/";
		// The list is dragged (wepSlide) away from the town's buildings, at x 10, or moved by the slider.
		wepSlide slide = Make (window + "Mask/WepSlots", typeof(BoxCollider2D), typeof(wepSlide)).GetComponent<wepSlide> ();
		slide.transform.position = new Vector3 (10, 0, 0);
		slide.GetComponent<BoxCollider2D> ().size = new Vector2 (4, 84);
		slide.GetComponent<BoxCollider2D> ().offset = new Vector2 (0, -38);
		slide.topBoarder = -0.25f;
		slide.bottomBoarder = 76.75f;
		Make ("UGUI/Blacksmith/Slider", typeof(Slider)).GetComponent<Slider> ().onValueChanged.AddListener (v => slide.dragSlider ());
		Make (window + "Mask/WepSlots/Wep0").transform.position = new Vector3 (10, 2, 0);
		Label (window + "Scroll/Text", "0");
		Make (window + "Scroll/Image", typeof(Image));
		Make (window + "CurWep/WepImage", typeof(Image));
		foreach (string text in new string[] { "Atk", "WepName", "Enchant" }) {
			Label (window + "CurWep/" + text, "");
		}
		labels.Add (Label (window + "UHAVENOWEP", "尚無武器"));
		Make ("UGUI/Blacksmith/EnchantEffect", typeof(ParticleSystem));
		PopoutScale smithConfirm = Popout ("UGUI/Blacksmith/ConfirmWindow");
		Button ("UGUI/Blacksmith/ConfirmWindow/Confirm", "確定", labels, smith.confirmSell);
		Label ("UGUI/Blacksmith/ConfirmWindow/Confirm/Amount", "");
		Label ("UGUI/Blacksmith/ConfirmWindow/Hint", "");
		Button ("UGUI/Blacksmith/ConfirmWindow/Cancel", "取消", labels, () => smithConfirm.closePopout ("Cancel"));
		Button (window + "SellAll", "全部販賣", labels, smith.sellAllWep);
		Button (window + "Enchant", "附魔", labels, smith.Enchant);
		Button (window + "EnchantHint", "?", labels, smith.enchantHint);
		Button smithClose = Button (window + "Close", "關閉", labels, smith.closeBlacksmith, dad.closeMenu, admob.ShowBanner);
		WepSlotInfo slot = Make ("WepSlot", typeof(Image), typeof(WepSlotInfo)).GetComponent<WepSlotInfo> ();
		slot.equip = Button ("WepSlot/Equip", "裝備", new List<Text> (), slot.equipWep);
		slot.sell = Button ("WepSlot/Sell", "販賣", new List<Text> (), slot.sellWep);
		slot.wepName = Label ("WepSlot/Name", "");
		slot.wepDes = Label ("WepSlot/Des", "");
		slot.wepAttr = Label ("WepSlot/Attr", "");
		slot.wepImage = Make ("WepSlot/Image", typeof(Image)).GetComponent<Image> ();
		smith.PrefabSlot = Host.Prefab (slot.gameObject);

		Category category = Make ("UGUI/Category", typeof(Category)).GetComponent<Category> ();
		category.LockOrNot = Sprites ("Lock", 2);
		category.Lng_Control = lng;
		category.newobj = Host.Prefab (Make ("New", typeof(Image), typeof(New_S)));
		category.newobj.GetComponent<New_S> ().enabled = false;
		// The boxes stand four a row, two apart; the mask shows three rows. They are dragged
		// (sharedVerticalSlide) away from the town's buildings, at x -12, or moved by the slider.
		sharedVerticalSlide scroll = Make ("UGUI/Category/CategoryMask/Boxes", typeof(BoxCollider2D), typeof(sharedVerticalSlide)).GetComponent<sharedVerticalSlide> ();
		scroll.transform.position = new Vector3 (-12, 2, 0);
		scroll.GetComponent<BoxCollider2D> ().size = new Vector2 (8, 16);
		scroll.GetComponent<BoxCollider2D> ().offset = new Vector2 (0, -7);
		scroll.enableTopBoarder = scroll.enableBottomBoarder = true;
		scroll.topBoarder = 2;
		scroll.bottomBoarder = 12;
		scroll.SliderBar = Make ("UGUI/Category/Slider", typeof(Slider)).GetComponent<Slider> ();
		scroll.SliderBar.onValueChanged.AddListener (v => scroll.dragSlider ());
		for (int i = 0; i < 31; i++) {
			string box = "UGUI/Category/CategoryMask/Boxes/WeaponBox" + i;
			Make (box, typeof(Image), typeof(Button), typeof(CategorySlot)).GetComponent<CategorySlot> ().wepNo = i;
			Host.Find (box).transform.localPosition = new Vector3 (2 * (i % 4) - 3, -2 * (i / 4), 0);
			Make (box + "/Weapon", typeof(Image));
			labels.Add (Label (box + "/Text", ""));
		}
		Button categoryClose = Button ("UGUI/Category/Close", "關閉", labels, dad.closeMenu);
		dad.popouts = new GameObject[] { chr.gameObject, Host.Find ("UGUI/ShopPage"), smith.gameObject, category.gameObject };
		dad.closeBtns = new Button[] { charClose, shopClose, smithClose, categoryClose };

		LeaveGame leave = Make ("UGUI/ConfirmLeave", typeof(LeaveGame)).GetComponent<LeaveGame> ();
		leave.Lng_Control = lng;
		Make ("UGUI/ConfirmLeave/Message", typeof(Image));
		Label ("UGUI/ConfirmLeave/Message/Text", "");
		foreach (Button answer in new Button[] { Button ("UGUI/ConfirmLeave/Yes", "是", labels, leave.ok), Button ("UGUI/ConfirmLeave/No", "否", labels, leave.cancel) }) {
			answer.gameObject.AddComponent<Enlarge> ();
			answer.transform.localScale = Vector3.zero;
		}
		lng.TextGroup [0].Text_arr = labels.ToArray ();
	}

	// The top bars, the message and the description window, of the town and of the tower's shop.
	static void Bars (LngControl lng) {
		Make ("UGUI/TopUI", typeof(ConsumableInfo)).GetComponent<ConsumableInfo> ().headSprites = Sprites ("Head", 2);
		Make ("UGUI/TopUI/UIHead/Image", typeof(Image));
		Label ("UGUI/Currencies/CrystalBar/Amount", "0");
		Label ("UGUI/Currencies/GoldBar/Amount", "0");
		Make ("UGUI/Message", typeof(MessageDisplay)).GetComponent<MessageDisplay> ().Lng = lng;
		Make ("UGUI/Message/BG/0", typeof(Image));
		Make ("UGUI/Message/BG/1", typeof(Image));
		Label ("UGUI/Message/Text", "");
		Popout ("UGUI/Description/Window").gameObject.AddComponent<Description> ().Lng_Control = lng;
		Make ("UGUI/Description/Window/ItemSlot/Item", typeof(Image));
		foreach (string text in new string[] { "NameText", "Description", "HighlightDes" }) {
			Label ("UGUI/Description/Window/" + text, "");
		}
	}

	// The shop panel (ShopMall) of the town and of the tower's merchant: five pages of six goods,
	// the inventory of ten slots, the confirm window and the sell zone; returns its close button.
	// Its colliders sit at z -1, in front of the town's buildings.
	static Button Shop (LngControl lng, List<Text> labels) {
		ShopMall shop = Make ("UGUI/ShopPage", typeof(Image), typeof(ShopMall)).GetComponent<ShopMall> ();
		shop.Lng_Control = lng;
		string window = "UGUI/ShopPage/Window/";
		InventoryData inventory = Make (window + "Inventory", typeof(InventoryData)).GetComponent<InventoryData> ();
		inventory.lockedSlot = new Sprite { name = "LockedSlot" };
		inventory.emptySlot = new Sprite { name = "EmptySlot" };
		string slots = window + "Inventory/DisplayMask/Slots/";
		ItemSlotMove strip = Make (slots, typeof(ItemSlotMove)).GetComponent<ItemSlotMove> ();
		strip.transform.position = new Vector3 (-3.5f, 1, 0);
		for (int i = 0; i < 10; i++) {
			GameObject slot = Make (slots + "Slot" + i, typeof(Image), typeof(BoxCollider2D), typeof(SlotInShop));
			slot.transform.position = new Vector3 (-3.5f + i, 1, -1);
			slot.GetComponent<SlotInShop> ().slot_no = i;
			Make (slots + "Slot" + i + "/Item", typeof(Image));
		}
		Make (slots + "AddSlot", typeof(Image));
		Make (window + "Inventory/LeftArrow", typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (strip.slideLeft);
		Make (window + "Inventory/RightArrow", typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (strip.slideRight);

		// Page i of the goods sits i intervals to the right; the row slides to show one page.
		tableSlide pages = Make (window + "MerchandizeMask/Merchandize", typeof(BoxCollider2D), typeof(tableSlide)).GetComponent<tableSlide> ();
		pages.transform.position = new Vector3 (0, -0.93f, -1);
		pages.GetComponent<BoxCollider2D> ().size = new Vector2 (20, 2);
		pages.leftBoarder = -8;
		pages.rightBoarder = 0;
		pages.tabUse = Sprites ("Tab", 2);
		for (int i = 0; i < 5; i++) {
			string page = window + "MerchandizeMask/Merchandize/Page" + i;
			Make (page).transform.localPosition = new Vector3 (2 * i, 0, 0);
			// The order of the children is the one MerchandizeDes reads: image 4 the goods, text 1 the name.
			// The names ShopMall writes are translated with the scene's labels.
			for (int j = 0; j < 6; j++) {
				string goods = page + "/M" + j;
				Make (goods, typeof(Image), typeof(Button));
				Make (goods + "/ItemSlot", typeof(Image), typeof(Button), typeof(MerchandizeDes));
				Make (goods + "/Buy", typeof(Image));
				Label (goods + "/Buy/Price", "");
				Make (goods + "/Buy/Currency", typeof(Image));
				Make (goods + "/ItemImage", typeof(Image));
				labels.Add (Label (goods + "/ItemName", ""));
			}
			int tab = i;
			Make (window + "Tabs/Tab" + i, typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (() => {
				pages.turn2page (tab);
				pages.outsidecaller ();
			});
		}

		PopoutScale confirm = Popout (window + "ConfirmWindow");
		Label (window + "ConfirmWindow/confirmItemName", "");
		Label (window + "ConfirmWindow/ConfirmBuying", "");
		Make (window + "ConfirmWindow/ItemFrame/Item", typeof(Image));
		MerchantSell merchant = Make (window + "Merchant", typeof(Image), typeof(BoxCollider2D), typeof(MerchantSell)).GetComponent<MerchantSell> ();
		merchant.transform.position = new Vector3 (4, -3, -1);
		merchant.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 2);
		merchant.Lng_Control = lng;
		foreach (string deal in new string[] { "Buy", "Sell" }) {
			Make (window + "ConfirmWindow/" + deal, typeof(Image), typeof(Button));
			Label (window + "ConfirmWindow/" + deal + "/Price", "");
			Make (window + "ConfirmWindow/" + deal + "/Currency", typeof(Image));
		}
		// Buying or cancelling lets the pages slide again, which opening the window stopped.
		Host.Find (window + "ConfirmWindow/Buy").GetComponent<Button> ().onClick.AddListener (() => {
			shop.buy ();
			pages.setEnableSlide (true);
		});
		Host.Find (window + "ConfirmWindow/Sell").GetComponent<Button> ().onClick.AddListener (merchant.Sell);
		Button (window + "ConfirmWindow/Cancel", "取消", labels, () => confirm.closePopout ("Cancel"), () => pages.setEnableSlide (true));
		Make (window + "DragItem", typeof(Image), typeof(DragItem)).GetComponent<DragItem> ().UICamera = Host.Find ("Main Camera").GetComponent<Camera> ();
		return Button (window + "Close", "關閉", labels, shop.saveItemsOnClose);
	}

	// Scene 2: the bar: the speech balloon, the notice board, then the slot machine with its bet
	// buttons, reels, win display, coin pool and the bar's message. The Deliverer comes from the town.
	static void BarScene () {
		// Made before the camera, so ConsumableInfoBar reads the balance before GameManager asks for it.
		Make ("Canvas/Top_UI", typeof(ConsumableInfoBar));
		Text crystal = Label ("Canvas/Top_UI/Top_Crystal/Amount", "0");
		Text gold = Label ("Canvas/Top_UI/Top_Gold/Amount", "0");
		Shared ();
		Host.Find ("Canvas").AddComponent<admobtest> ();
		// The scene's own sound manager, so AudioCreate makes none.
		AudioManager sound = Make ("AudioSource", typeof(AudioSource), typeof(AudioManager)).GetComponent<AudioManager> ();
		sound.SeObject = Make ("AudioSource/SE", typeof(AudioSource));
		sound.SE = sound.SeObject.GetComponent<AudioSource> ();
		LngControl lng = Lng ();
		Bar_Message_Display message = Make ("Canvas/Message", typeof(Bar_Message_Display)).GetComponent<Bar_Message_Display> ();
		message.Lng_Control = lng;
		Make ("Canvas/Message/BG/0", typeof(Image));
		Make ("Canvas/Message/BG/1", typeof(Image));
		Label ("Canvas/Message/Text", "");

		GameObject cam = Host.Find ("Main Camera");
		GameManager gm = cam.AddComponent<GameManager> ();
		SlotsUI ui = cam.AddComponent<SlotsUI> ();
		SlotsAnim anim = cam.AddComponent<SlotsAnim> ();
		Make ("SlotRotateAndStop", typeof(SlotsBonus), typeof(SlotsStop));
		Make ("BackGround/Black_bg", typeof(SpriteRenderer));
		gm.Lng_Control = lng;
		gm.Audio_Manager = sound;
		gm.CoinText = gold;
		gm.CrystalText = crystal;

		// The machine: its handle, the three result symbols that drop and stop (SL1..SL3), and the
		// reel strips that scroll behind them.
		gm.HandleAnim = Make ("SlotsMachine/Handle", typeof(Animator)).GetComponent<Animator> ();
		GameObject[] sl = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			sl [i] = Make ("SlotsMachine/BounesSlots/SL" + (i + 1), typeof(SpriteRenderer));
			sl [i].transform.position = new Vector3 (i * 2 - 2, 0, 0);
		}
		gm.sl1 = gm.bounes1 = sl [0];
		gm.sl2 = gm.bounes2 = sl [1];
		gm.sl3 = gm.bounes3 = sl [2];
		Transform[] strips = new Transform[6];
		for (int i = 0; i < 6; i++) {
			string reel = "" + (i % 3 + 1);
			strips [i] = Make ("SlotsMachine/Reels/bg" + reel + (i < 3 ? "" : reel), typeof(SpriteRenderer)).transform;
			strips [i].position = new Vector3 (i % 3 * 2 - 2, i < 3 ? 0 : 21.2f, 1);
		}
		anim.bg1 = strips [0];
		anim.bg2 = strips [1];
		anim.bg3 = strips [2];
		anim.bg11 = strips [3];
		anim.bg22 = strips [4];
		anim.bg33 = strips [5];
		gm.otherCube = Array.ConvertAll (strips, t => t.gameObject);
		gm.BounesImg = Sprites ("Bounes", 7);

		// The win: the number drawn with digit sprites, the weapon popout and the gold box.
		gm.WinAnim = Make ("WinNum", typeof(Animator)).GetComponent<Animator> ();
		WinNumImg win = Make ("WinNum/Digits", typeof(WinNumImg)).GetComponent<WinNumImg> ();
		win.WinDisplay = new SpriteRenderer[5];
		for (int i = 0; i < 5; i++) {
			win.WinDisplay [i] = Make ("WinNum/Digits/" + i, typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ();
		}
		gm.WinNum = Sprites ("WinNum", 10);
		gm.WinKMB = Sprites ("WinKMB", 3);
		Make ("Canvas/Weapon_Pop", typeof(Animator));
		gm.Weapon_Pos = Make ("Canvas/Weapon_Pop/Weapon", typeof(Image));
		gm.WinText = Label ("Canvas/Weapon_Pop/Name", "");
		gm.DamageText = Label ("Canvas/Weapon_Pop/Damage", "");
		Transform box = Make ("GoldStartPos", typeof(Animator)).transform;
		box.position = new Vector3 (0, -2, 0);
		Make ("GoldTargetPos").transform.position = new Vector3 (-5, 5, 0);
		Make ("Line", typeof(ParticleSystem));
		GoldPoolControl pool = Make ("Gold_Pool", typeof(GoldPoolControl)).GetComponent<GoldPoolControl> ();
		pool.GoldObj = Host.Prefab (Make ("Gold", typeof(Rigidbody2D), typeof(GoldAnim)));
		pool.WeaponObj = Host.Prefab (Make ("WeaponDrop", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(WeaponAnim)));
		pool.StartPos = box;

		// The bet buttons (each stake drawn with five digit images), the pull and the board's button.
		ui.Message = message;
		ui.BtnS = Sprites ("BetBtn", 2);
		ui.Btn = new Button[6];
		ui.BtnObj = new GameObject[3];
		gm.NumPos = new Transform[15];
		string[] bets = { "500", "1000", "5000" };
		for (int i = 0; i < 3; i++) {
			string bet = bets [i];
			ui.Btn [i] = Make ("Canvas/BetBtn/Bet" + (i + 1), typeof(Image), typeof(Button), typeof(MoneyImageControl)).GetComponent<Button> ();
			// Bet only sets the choice; setBetMoney redraws it.
			ui.Btn [i].onClick.AddListener (() => gm.Bet (bet));
			ui.Btn [i].onClick.AddListener (gm.setBetMoney);
			ui.BtnObj [i] = ui.Btn [i].gameObject;
			MoneyImageControl money = ui.Btn [i].GetComponent<MoneyImageControl> ();
			money.Display = new Image[5];
			for (int d = 0; d < 5; d++) {
				money.Display [d] = Make ("Canvas/BetBtn/Bet" + (i + 1) + "/" + d, typeof(Image)).GetComponent<Image> ();
				gm.NumPos [i * 5 + d] = money.Display [d].transform;
			}
		}
		gm.MoneyImg = Sprites ("Money", 10);
		gm.MoneyLightImg = Sprites ("MoneyLight", 10);
		gm.DarkKMB = Sprites ("DarkKMB", 1);
		gm.LightKMB = Sprites ("LightKMB", 1);
		ui.Btn [3] = Make ("Canvas/BetBtn/Pull", typeof(Button)).GetComponent<Button> ();
		ui.Btn [3].onClick.AddListener (gm.StartPlaying);

		// The intro: the balloon (the first Image and two Texts of GoPlaySlots), then the notice board.
		GoPlaySlots intro = Make ("Canvas/Balloon", typeof(Image), typeof(Button), typeof(GoPlaySlots)).GetComponent<GoPlaySlots> ();
		intro.GetComponent<Button> ().onClick.AddListener (intro.CloseTalkBallon);
		Label ("Canvas/Balloon/Text0", "");
		Label ("Canvas/Balloon/Text1", "");
		intro.Bulletins = Make ("Canvas/Bulletins", typeof(Image));
		Label ("Canvas/Bulletins/Text", "");
		ui.Btn [5] = Make ("Canvas/Bulletins/Go", typeof(Button)).GetComponent<Button> ();
		ui.Btn [5].onClick.AddListener (intro.ShowSlots);
		intro.mask = Make ("Canvas/Bulletins/Mask", typeof(Mask)).GetComponent<Mask> ();
		intro.slider = Make ("Canvas/Bulletins/Slider", typeof(Slider)).GetComponent<Slider> ();
		intro.SlotsMachine = Host.Find ("SlotsMachine");
		intro.Goat = Make ("Canvas/Goat", typeof(Button)).GetComponent<Button> ();
		Make ("Canvas/Goat/Image", typeof(Image));
		intro.BetBtn = Host.Find ("Canvas/BetBtn");
		intro.SlotsBlocker = Make ("Canvas/SlotsBlocker");
	}

	// The prefabs every character shares: its hp bar, the digits of the damage it takes and its hit
	// effect.
	static GameObject hpBar, digit, digitGroup;
	static ParticleSystem effect;

	// A character: body, shake, colour, hp bar, effects and behaviour, its skeleton and its digits.
	static CharacterBehavior Character (string path, string tag) {
		GameObject go = Make (path, typeof(Rigidbody2D), typeof(shake), typeof(CharacterChangeColor), typeof(HpDisplay), typeof(CharSightAndSound), typeof(CharacterBehavior));
		go.tag = tag;
		go.GetComponent<HpDisplay> ().hpBar_Obj = hpBar;
		go.GetComponent<CharSightAndSound> ().AtkAudio = new AudioClip[0];
		Make (path + "/Skeleton", typeof(SkeletonAnimation), typeof(Renderer));
		NumDisplay num = Make (path + "/Num", typeof(NumDisplay)).GetComponent<NumDisplay> ();
		num.Num = digit;
		num.NumGroup = digitGroup;
		CharacterBehavior cb = go.GetComponent<CharacterBehavior> ();
		cb.Status = new List<int> ();
		return cb;
	}

	// An enemy prefab: a character with its AI and the two colliders the AI finds by name: the body
	// a tap targets and the hero's dash hits, and the range its melee attack hurts through. Each
	// walks up to the hero; a melee enemy strikes, a rusher charges (its attack effect makes it blow
	// up on the hero or at a wall), a ranged one shoots or summons with each of its remote objects
	// in turn (from its middle). A boss has its start point.
	static GameObject Enemy (string name, float height, bool boss, bool rush, params GameObject[] remotes) {
		CharacterBehavior cb = Character (name, "Enemy");
		cb.Height = new Vector2 (height, height);
		cb.Speed = new Vector2 (0.05f, 0.05f);
		cb.Velocity = new Vector2 (500, 500);
		cb.CionDropProb = 2;
		cb.ItemDropProb = 5;
		cb.GetComponent<CharSightAndSound> ().AtkEffect = effect;
		cb.gameObject.AddComponent<CollisionEvent> ();
		GameObject body = Make (name + "/BodyCollision", typeof(BoxCollider2D));
		body.tag = "Enemy";
		body.GetComponent<BoxCollider2D> ().size = new Vector2 (1.5f, height);
		GameObject range = Make (name + "/DamageRange", typeof(BoxCollider2D), typeof(DamageObject));
		range.tag = "EnemyDamager";
		range.GetComponent<BoxCollider2D> ().size = new Vector2 (5, height);
		body.transform.localPosition = range.transform.localPosition = new Vector3 (0, height / 2, 0);
		Enemy_AI_Control ai = cb.gameObject.AddComponent<Enemy_AI_Control> ();
		ai.Atk_Mode = new Vector4[] { rush ? new Vector4 (2, 0.2f, 1, 3) : new Vector4 (0, 0.3f, 0.3f, 3) };
		ai.Move_Mode = new int[] { 3 };
		ai.Remote_Mode = new int[remotes.Length];
		ai.RemoteLibrary = remotes;
		if (remotes.Length > 0) {
			ai.Atk_Mode = new Vector4[remotes.Length];
		}
		for (int i = 0; i < remotes.Length; i++) {
			ai.Atk_Mode [i] = new Vector4 (1, 0.3f, 1.5f, 2);
			ai.Remote_Mode [i] = remotes [i].GetComponent<RemoteModeControl> ().Summon_Obj.GetComponent<CharacterBehavior> () != null ? 1 : 0;
			remotes [i].transform.localPosition = new Vector3 (0, height / 2, 0);
		}
		ai.NearDistance = 2;
		ai.MaxStamina = 5;
		if (boss) {
			cb.gameObject.AddComponent<SetBossStartPos> ().TargetPos = new Vector3 (4, -1, 0);
		}
		return Host.Prefab (cb.gameObject);
	}

	// The blast a bullet leaves when it hides, gone a second later.
	static GameObject blast;

	// An enemy's bullet, a template kept hidden: the hitbox that hurts the hero with the damage it is
	// handed, its blast, and the script that moves it.
	static T Bullet<T> (string path) where T : Component {
		GameObject b = Make (path, typeof(BoxCollider2D), typeof(DamageObject), typeof(T));
		b.tag = "EnemyDamager";
		b.GetComponent<BoxCollider2D> ().size = new Vector2 (0.5f, 0.5f);
		b.GetComponent<DamageObject> ().ExplodePrefab = blast;
		b.SetActive (false);
		return b.GetComponent<T> ();
	}

	// A remote object of an enemy (the payload's parent), woken by its attack: it pools need copies
	// of the payload (new ones each time when one), and puts one each interval, max times, at the
	// place of its mode: 0 anywhere over the floor, 1 at the hero, 2 where it is.
	static GameObject Remote (Component payload, int need, int max, float interval, int mode, bool one) {
		RemoteModeControl r = payload.transform.parent.gameObject.AddComponent<RemoteModeControl> ();
		r.Summon_Obj = payload.gameObject;
		r.SummonGroup = new GameObject[0];
		r.NeedNum = need;
		r.MaxNum = max;
		r.ADD_INTERVAL = interval;
		r.PosMode = mode;
		r.IsOne = one;
		r.PosRange_X = new Vector2 (-6, 6);
		r.PosRange_Y = new Vector2 (-2, -1);
		r.gameObject.SetActive (false);
		return r.gameObject;
	}

	// A small enemy that summons a melee minion somewhere over the floor for six seconds, then
	// shoots: three homing bullets, three aimed at the hero, two that drift at the hero's place for
	// three seconds, and one that bounces off the walls until its fourth.
	static GameObject Shooter () {
		CharacterBehavior minion = Enemy ("Small2/Summon/Minion", 1.5f, false, false).GetComponent<CharacterBehavior> ();
		minion.IsSummon = true;
		DestroySu life = minion.gameObject.AddComponent<DestroySu> ();
		life.charBehavior = minion;
		life.Life = 6;
		minion.gameObject.SetActive (false);
		BulletFollow homing = Bullet<BulletFollow> ("Small2/Homing/Ball");
		homing.speed = 0.1f;
		homing.FollowTime = 2;
		BulletForward aimed = Bullet<BulletForward> ("Small2/Aimed/Ball");
		aimed.IsLookPlayer = true;
		aimed.speed = 0.12f;
		aimed.Dir = aimed.transform;
		BulletRandomMove drift = Bullet<BulletRandomMove> ("Small2/Drift/Ball");
		drift.gameObject.AddComponent<ParticleSystem> ();
		drift.timeIntervals = 3;
		BulletReflect bounce = Bullet<BulletReflect> ("Small2/Bounce/Ball");
		bounce.hitNum = 3;
		return Enemy ("Small2", 1.5f, false, false, Remote (minion, 1, 1, 0.3f, 0, true), Remote (homing, 3, 3, 0.3f, 2, false), Remote (aimed, 3, 3, 0.3f, 2, false),
			Remote (drift, 2, 2, 0.5f, 1, false), Remote (bounce, 1, 1, 0.3f, 2, false));
	}

	// A medium enemy that lays a blade across the hero's place for a second, turned half round when
	// it faces left, then fires its emitters (pooled twice; a new emitter spends its first waking on
	// its own pool): pillars on five fixed points, a fan of eight, and a scatter of eight, which
	// carries its damage.
	static GameObject Caster () {
		Transform caster = Make ("Medium1").transform;
		BulletFixed blade = Bullet<BulletFixed> ("Medium1/Blade/Blade");
		blade.GetComponent<BoxCollider2D> ().size = new Vector2 (3, 0.5f);
		blade.transform.rotation = Quaternion.Euler (0, 0, 90);
		blade.LifeTime = 1;
		blade.IsRotationEffect = true;
		blade.Dir = caster;
		Emitter_FixedPos pillars = Make ("Medium1/Pillars/Emitter", typeof(Emitter_FixedPos)).GetComponent<Emitter_FixedPos> ();
		BulletFixed pillar = Bullet<BulletFixed> ("Medium1/Pillars/Emitter/Pillar");
		pillar.GetComponent<BoxCollider2D> ().size = new Vector2 (1, 3);
		pillar.LifeTime = 1;
		pillars.Bullet_Prefab = pillar.gameObject;
		pillars.Fixed_Pos = new Vector2[] { new Vector2 (-6, -1.5f), new Vector2 (-3, -1.5f), new Vector2 (0, -1.5f), new Vector2 (3, -1.5f), new Vector2 (6, -1.5f) };
		pillars.MaxNum = 5;
		Emitter_Shotgun fan = Make ("Medium1/Fan/Emitter", typeof(Emitter_Shotgun)).GetComponent<Emitter_Shotgun> ();
		BulletForward ball = Bullet<BulletForward> ("Medium1/Fan/Emitter/Ball");
		ball.speed = 0.1f;
		ball.Direction = Vector3.up;
		ball.Dir = ball.transform;
		fan.Bullet_Prefab = ball.gameObject;
		fan.MaxNum = 8;
		fan.TargetObj = caster;
		Scatter scatter = Make ("Medium1/Scatter/Emitter", typeof(BulletClass), typeof(Scatter)).GetComponent<Scatter> ();
		bulletForward_2 spark = Bullet<bulletForward_2> ("Medium1/Scatter/Emitter/Spark");
		spark.speed = 0.1f;
		spark.Direction = Vector3.up;
		spark.Dir = spark.transform;
		spark.ExplodeObj = Host.Find ("View/Blast");
		scatter.Bullet_Prefab = spark.gameObject;
		scatter.MaxNum = 8;
		GameObject[] remotes = { Remote (blade, 1, 1, 0.3f, 1, false), Remote (pillars, 2, 2, 0.5f, 2, false), Remote (fan, 2, 2, 0.5f, 2, false), Remote (scatter, 2, 2, 0.5f, 2, false) };
		pillars.RemoteMode_Control = remotes [1].GetComponent<RemoteModeControl> ();
		fan.RemoteMode_Control = remotes [2].GetComponent<RemoteModeControl> ();
		return Enemy ("Medium1", 2.5f, false, false, remotes);
	}

	// A medium enemy whose volleys, each new, carry its damage: four arcs one after another; three
	// fans of waves; three orbs that come in turn and circle the hero's place; a ball that wanders
	// through three points there; and, twice, a blast under the hero after a warning.
	static GameObject Hexer () {
		Bullet_Plural arcs = Make ("Medium2/Arcs/Volley", typeof(BulletClass), typeof(Bullet_Plural)).GetComponent<Bullet_Plural> ();
		BulletGradually arc = Bullet<BulletGradually> ("Medium2/Arcs/Volley/Ball");
		arc.Dir = new Vector3 (0.1f, 0.05f, 0);
		arcs.Bullet = arc.gameObject;
		arcs.MaxNum = 4;
		arcs.Interval = 0.3f;
		Bullet_Scatter waves = Make ("Medium2/Waves/Volley", typeof(BulletClass), typeof(Bullet_Scatter)).GetComponent<Bullet_Scatter> ();
		waves.Bullet = Bullet<Bullet_Reentry> ("Medium2/Waves/Volley/Ball").gameObject;
		waves.Bullet.GetComponent<Bullet_Reentry> ().speed = 0.08f;
		waves.Wave = new int[] { 3, 5, 3 };
		waves.rot = 20;
		bullet_Sequence orbs = Make ("Medium2/Orbs/Volley", typeof(BulletClass), typeof(bullet_Sequence)).GetComponent<bullet_Sequence> ();
		orbs.Interval = 0.3f;
		orbs.Particle_System = new ParticleSystem[3];
		GameObject walk = Make ("Medium2/Walk/Volley", typeof(BulletClass));
		Bullet_BrownianMove wander = Bullet<Bullet_BrownianMove> ("Medium2/Walk/Volley/Ball");
		wander.gameObject.SetActive (true);
		wander.Pos = new Transform[3];
		for (int i = 0; i < 3; i++) {
			Bullet_Rotation orb = Bullet<Bullet_Rotation> ("Medium2/Orbs/Volley/Orb" + i);
			orb.transform.position = Quaternion.Euler (0, 0, i * 120) * new Vector3 (1.5f, 0, 0);
			orb.TargetPos = orbs.transform;
			orb.speed = 3;
			orbs.Particle_System [i] = orb.gameObject.AddComponent<ParticleSystem> ();
			wander.Pos [i] = Make ("Medium2/Walk/Volley/Point" + i).transform;
			wander.Pos [i].position = new Vector3 (i * 2 - 2, -i * 0.5f, 0);
		}
		Bullet_delay mark = Bullet<Bullet_delay> ("Medium2/Blast/Mark");
		mark.gameObject.tag = "EnemyDamager2";
		mark.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 3);
		mark.StartTime = 0.8f;
		mark.EndTime = 0.3f;
		return Enemy ("Medium2", 2.5f, false, false, Remote (arcs, 1, 1, 0.3f, 2, true), Remote (waves, 1, 1, 0.3f, 2, true),
			Remote (orbs, 1, 1, 0.3f, 1, true), Remote (walk.transform, 1, 1, 0.3f, 1, true), Remote (mark, 1, 2, 0.5f, 1, true));
	}

	// The weapons' skills (Resources "SkillLibrary", by skill number less one), five levels of each
	// of four kinds, with their value and duration from the skill table: the sword wave's hitbox
	// around the hero, heal over time, attack up and one heal.
	static void SkillLibrary (SkillControl skill) {
		XElement[] rows = XDocument.Parse (Data ("Skill_xmldata.xml").text).Descendants ("table").Skip (1).ToArray ();
		skill.skillDataLibrary = new SkillControl.skillData[4];
		UnityEngine.Object[] library = new UnityEngine.Object[rows.Length];
		for (int n = 0; n < rows.Length; n++) {
			if (n % 5 == 0) {
				skill.skillDataLibrary [n / 5] = new SkillControl.skillData { value = new Vector2[5] };
			}
			skill.skillDataLibrary [n / 5].value [n % 5] = new Vector2 (float.Parse (rows [n].Attribute ("value").Value), float.Parse (rows [n].Attribute ("duration").Value));
			SkillClass sk = Make ("Skill" + (n + 1), typeof(SkillClass)).GetComponent<SkillClass> ();
			sk.Index = n / 5;
			sk.Level = n % 5 + 1;
			sk.FollowPlayer = true;
			if (sk.Index == 0) {
				GameObject wave = Make ("Skill" + (n + 1) + "/Wave", typeof(BoxCollider2D), typeof(DamageObject));
				wave.tag = "PlayerDamager";
				wave.GetComponent<BoxCollider2D> ().size = new Vector2 (8, 4);
				wave.GetComponent<DamageObject> ().IsPlay = true;
				wave.GetComponent<DamageObject> ().EndTime = skill.skillDataLibrary [0].value [n].y;
				// The wave throws a flying edge each second, the way the hero faces, with its damage.
				Flying_edge edges = Make ("Skill" + (n + 1) + "/Edges", typeof(Flying_edge)).GetComponent<Flying_edge> ();
				edges.TempObj = wave;
				edges.shoottime = 1;
				BulletForward edge = Make ("Skill" + (n + 1) + "/Edges/Edge", typeof(BoxCollider2D), typeof(DamageObject), typeof(BulletForward)).GetComponent<BulletForward> ();
				edge.gameObject.tag = "PlayerDamager";
				edge.speed = 0.15f;
				edge.Direction = new Vector3 (1, 0, 0);
				edge.IsWorld = true;
				edge.Dir = edge.transform;
				edge.gameObject.SetActive (false);
				edges.Flyingedge = edge.gameObject;
			}
			library [n] = Host.Prefab (sk.gameObject);
		}
		Host.Register ("SkillLibrary", library);
	}

	// Scene 3: the endless tower. Floor 0 is a rest floor with the door, the merchant and the video
	// button; the level manager runs the floors from its tables, with the hero, the captions, the
	// pause menu and the score panel.
	static void TowerScene () {
		Shared ();
		GameObject cam = Host.Find ("Main Camera");
		cam.AddComponent<shake> ();
		// The fight's view suits the screen's ratio before the slow motion keeps its size.
		cam.AddComponent<CameraSizeRatio> ();
		cam.AddComponent<CameraEffect> ();
		Make ("UI Camera", typeof(Camera), typeof(CameraSizeFollow));
		Make ("BGM", typeof(AudioSource));
		LngControl lng = Lng ();
		List<Text> labels = new List<Text> ();

		hpBar = Host.Prefab (Make ("HpBar/Bar", typeof(SpriteRenderer)).transform.parent.gameObject);
		digit = Host.Prefab (Make ("Digit", typeof(SpriteRenderer)));
		digitGroup = Host.Prefab (Make ("DigitGroup", typeof(FadeOut), typeof(Rigidbody2D)));
		digitGroup.GetComponent<FadeOut> ().SpriteGroup = new SpriteRenderer[0];
		effect = Host.Prefab (Make ("Effect", typeof(ParticleSystem))).GetComponent<ParticleSystem> ();
		// The hero, its body three high from the feet, stands on the floor.
		CharacterBehavior hero = Character ("View/Player", "Player");
		hero.transform.position = new Vector3 (-5, -3, 0);
		hero.GetComponent<Rigidbody2D> ().isKinematic = true;
		BoxCollider2D heroBody = hero.gameObject.AddComponent<BoxCollider2D> ();
		heroBody.size = new Vector2 (1, 3);
		heroBody.offset = new Vector2 (0, 1.5f);
		hero.gameObject.AddComponent<CollisionEvent> ();
		hero.Energy = new Vector2 (100, 0);
		hero.gameObject.AddComponent<Player_Control> ().Playerwing = Make ("View/Player/Wing", typeof(SpriteRenderer));
		// The built-in strike, when the weapon has no skill: a hitbox around the hero while it plays.
		CharSightAndSound look = hero.GetComponent<CharSightAndSound> ();
		look.AtkEffect = look.UpEffect = effect;
		GameObject strike = Make ("SkillEffect", typeof(ParticleSystem), typeof(BoxCollider2D), typeof(DamageObject), typeof(EffectHideCollier));
		strike.tag = "PlayerDamager";
		strike.GetComponent<BoxCollider2D> ().size = new Vector2 (8, 4);
		strike.GetComponent<DamageObject> ().EndTime = 0.5f;
		look.SkillEffect = Host.Prefab (strike).GetComponent<ParticleSystem> ();
		hero.SkillBtn = Make ("UI/SkillBtn", typeof(Image), typeof(Button));
		hero.SkillBtn.GetComponent<Image> ().raycastTarget = false;
		hero.SkillBtn.GetComponent<Button> ().onClick.AddListener (hero.skill);
		Make ("UI/SkillBtn/Glow", typeof(Animator));
		// The combo's "show" clip writes the count.
		hero.ComboControl = Make ("UI/Combo", typeof(Animator), typeof(ComboDisplay), typeof(Clip)).GetComponent<ComboDisplay> ();
		Make ("UI/Combo/Image", typeof(SpriteRenderer));
		Make ("UI/Combo/Num", typeof(TextMesh));
		Clip comboClip = hero.ComboControl.GetComponent<Clip> ();
		comboClip.times = new float[] { 0 };
		comboClip.events = new Action[] { hero.ComboControl.setCombo };
		SkillControl skill = Make ("SkillControl", typeof(SkillControl)).GetComponent<SkillControl> ();
		skill.SkillbtnImage = Make ("UI/SkillBtn/Icon", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ();
		skill.SkillImgage = Sprites ("Skill", 4);
		skill.PlayerBehavior = hero;
		SkillLibrary (skill);
		Make ("UI/HP/Bar", typeof(Slider));
		Make ("UI/Energy/Bar", typeof(Slider));
		Make ("UI/HP", typeof(PlayerHpDisplay)).GetComponent<PlayerHpDisplay> ().Value_Text = Label ("UI/HP/Text", "");
		Make ("UI/Energy", typeof(PlayerEnergyDisplay)).GetComponent<PlayerEnergyDisplay> ().Value_Text = Label ("UI/Energy/Text", "");
		Make ("View/EnemyGroup");
		Make ("View/Blast", typeof(ParticleSystem));
		blast = Host.Prefab (Make ("Blast", typeof(ParticleSystem), typeof(Destroy)));
		DropControl drop = Make ("View/DropDisplay", typeof(DropControl)).GetComponent<DropControl> ();
		drop.LightBall = Host.Prefab (Make ("LightBall", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Item)));
		drop.Coin = Host.Prefab (Make ("Coin", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Item)));
		drop.Weapon = Host.Prefab (Make ("Weapon", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Item)));
		drop.Scroll = Host.Prefab (Make ("Scroll", typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Item)));
		// The hero holds the equipped weapon's picture and wears the chosen hero's skin and hand.
		WeaponDateControl dress = hero.gameObject.AddComponent<WeaponDateControl> ();
		dress.CharWeapon = Make ("View/Player/Weapon", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ();
		dress.CharHand = Make ("View/Player/Hand", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> ();
		dress.CharWeapon.transform.localPosition = dress.CharHand.transform.localPosition = new Vector3 (0, 1.5f, 0);
		dress.CharHandImages = Sprites ("Hand", 2);
		dress.Drop_Control = drop;
		CoinDisplay coins = Make ("UI/Money_Text", typeof(Text), typeof(CoinDisplay)).GetComponent<CoinDisplay> ();
		ItemFieldControl items = Make ("UI/ItemField", typeof(ItemFieldControl)).GetComponent<ItemFieldControl> ();
		items.ItemField = new Image[10];
		for (int i = 0; i < 10; i++) {
			int slot = i;
			Make ("UI/ItemField/Item_" + i, typeof(Image), typeof(Button)).GetComponent<Button> ().onClick.AddListener (() => items.UseItem (slot));
			items.ItemField [i] = Make ("UI/ItemField/Item_" + i + "/Item", typeof(Image)).GetComponent<Image> ();
		}
		items.nullImage = new Sprite { name = "NoItem" };
		items.slotImages = Sprites ("ItemSlot", 2);
		items.ButtonEffect = Host.Prefab (Make ("ButtonEffect", typeof(ParticleSystem))).GetComponent<ParticleSystem> ();
		ParticleSystem itemEffect = Host.Prefab (Make ("ItemEffect", typeof(ParticleSystem))).GetComponent<ParticleSystem> ();
		items.ItemEffect = new ParticleSystem[22];
		for (int i = 0; i < items.ItemEffect.Length; i++) {
			items.ItemEffect [i] = itemEffect;
		}

		// The level manager, its floor control and its generator on one object.
		GameObject manager = Make ("LevelManager", typeof(LevelManager), typeof(EndlessEnemyGeneratorControl), typeof(EndlessEnemyGenerator));
		LevelManager level = manager.GetComponent<LevelManager> ();
		level.Enemy_Generator_Obj = manager;
		level.Coin_Display = coins;
		EndlessEnemyGenerator generator = manager.GetComponent<EndlessEnemyGenerator> ();
		generator.IntervalTime = 1;
		generator.BornEffect = Make ("LevelManager/BornEffect", typeof(ParticleSystem));
		// The floor tables, a row for each ten floors: the wave size (x to y) and how many at once
		// (z), and which prefabs come; a boss floor takes the boss of its ten.
		EndlessEnemyGeneratorControl floors = manager.GetComponent<EndlessEnemyGeneratorControl> ();
		floors.small_EnemyType = new GameObject[] { Enemy ("Small0", 1.5f, false, false), Enemy ("Small1", 1.5f, false, true), Shooter () };
		floors.medium_EnemyType = new GameObject[] { Enemy ("Medium0", 2.5f, false, false), Caster (), Hexer () };
		GameObject boss = Enemy ("Boss0", 4, true, false);
		floors.Boss_EnemyType = new GameObject[40];
		floors.small_EnemyNumRange = new Vector3[40];
		floors.medium_EnemyNumRange = new Vector3[40];
		floors.Boss_EnemyNumRange = new Vector3[40];
		floors.small_EnemyTypeRange = new EndlessEnemyGeneratorControl.EnemyTypeRange[40];
		floors.medium_EnemyTypeRange = new EndlessEnemyGeneratorControl.EnemyTypeRange[40];
		floors.Boss_EnemyTypeRange = new EndlessEnemyGeneratorControl.EnemyTypeRange[40];
		for (int r = 0; r < 40; r++) {
			floors.Boss_EnemyType [r] = boss;
			floors.small_EnemyNumRange [r] = new Vector3 (3, 5, 3);
			floors.medium_EnemyNumRange [r] = new Vector3 (2, 4, 2);
			floors.Boss_EnemyNumRange [r] = new Vector3 (1, 1, 1);
			floors.small_EnemyTypeRange [r] = new EndlessEnemyGeneratorControl.EnemyTypeRange { TypeRange = new int[] { 0, 1, 2 } };
			floors.medium_EnemyTypeRange [r] = new EndlessEnemyGeneratorControl.EnemyTypeRange { TypeRange = new int[] { 0, 1, 2 } };
			floors.Boss_EnemyTypeRange [r] = new EndlessEnemyGeneratorControl.EnemyTypeRange { TypeRange = new int[] { 0 } };
		}
		Make ("UI/FadeView", typeof(Image), typeof(FadeControl));
		Make ("UI/proclamation", typeof(proclamation));
		Make ("UI/BossHP/Bar", typeof(Image), typeof(Slider));
		Label ("UI/BossHP/Text", "");

		// The captions; the floor caption's clip plays its sound and frees its digits at the end.
		// The start caption's clip hides it at its end.
		level.StartCaption = Make ("UI/StartCaption", typeof(Animator), typeof(Hide), typeof(Clip)).GetComponent<Animator> ();
		Clip startClip = level.StartCaption.GetComponent<Clip> ();
		startClip.times = new float[] { 1.5f };
		startClip.events = new Action[] { level.StartCaption.GetComponent<Hide> ().HideObj };
		Make ("UI/FPS", typeof(TextMesh), typeof(HUDFPS)).GetComponent<HUDFPS> ().tt = Host.Find ("UI/FPS").GetComponent<TextMesh> ();
		level.ClearCaption = Make ("UI/ClearCaption", typeof(Animator)).GetComponent<Animator> ();
		level.BossCaption = Make ("UI/BossCaption", typeof(Animator)).GetComponent<Animator> ();
		level.VictoryCaption = Make ("UI/VictoryCaption", typeof(Animator)).GetComponent<Animator> ();
		StageCaptionNum caption = Make ("UI/StageCaption", typeof(Animator), typeof(StageCaptionNum), typeof(Clip)).GetComponent<StageCaptionNum> ();
		level.StageCaption = caption.GetComponent<Animator> ();
		caption.NumImage = Sprites ("StageNum", 10);
		caption.NumObj = Host.Prefab (Make ("StageDigit", typeof(SpriteRenderer), typeof(StageNumFollow)));
		caption.NumGroup = Make ("UI/StageCaption/Num", typeof(SpriteRenderer));
		caption.MaxNum = 3;
		Clip stageClip = caption.GetComponent<Clip> ();
		stageClip.times = new float[] { 0.2f, 1.5f };
		stageClip.events = new Action[] { caption.StageAudioPlay, caption.setEnd };

		// The pause menu; on floor 0 the other button leaves at once.
		Stop_Control stop = Make ("UGUI/Pause", typeof(Stop_Control)).GetComponent<Stop_Control> ();
		stop.PauseUI = Make ("UGUI/Pause/Menu", typeof(Image));
		stop.StageNum = Label ("UGUI/Pause/Menu/StageNum", "");
		Button ("UGUI/Pause/Menu/Resume", "繼續", labels, stop.StopControl);
		Button ("UGUI/Pause/Menu/Town", "回到主選單", labels, stop.backToMain);
		stop.PauseUI.SetActive (false);
		GameObject stopBtn = Button ("UGUI/StopBtn", "暫停", labels, stop.StopControl).gameObject;
		stopBtn.SetActive (false);
		GameObject stopBtn1 = Button ("UGUI/StopBtn_stage1", "回到主選單", labels, stop.backToMain_Stage1).gameObject;

		// The score panel: its "show" clip turns the tally on and calls its steps; the tap to
		// continue saves, syncs and leaves.
		ScoreCalculation score = Make ("UI/Score", typeof(Animator), typeof(ScoreCalculation), typeof(Clip)).GetComponent<ScoreCalculation> ();
		level.Score_obj = score.GetComponent<Animator> ();
		level.ScoreControl = score;
		string[] slots = { "Gold", "Level", "Kill", "Combo", "Total", "Floor", "Best" };
		score.ScoreDisPlayGroup = new ScoreDisPlay[slots.Length];
		for (int i = 0; i < slots.Length; i++) {
			score.ScoreDisPlayGroup [i] = Make ("UI/Score/" + slots [i], typeof(TextMesh), typeof(ScoreDisPlay)).GetComponent<ScoreDisPlay> ();
		}
		score.StageCaption = Make ("UI/Score/FloorCaption", typeof(SpriteRenderer));
		score.NewLevelCaption = Make ("UI/Score/NewBest", typeof(SpriteRenderer));
		GoBack back = Make ("UI/Score/TapToContinue", typeof(BoxCollider2D), typeof(GoBack)).GetComponent<GoBack> ();
		back.transform.position = new Vector3 (0, 0, -5);
		back.GetComponent<BoxCollider2D> ().size = new Vector2 (20, 12);
		back.ItemScritp = items;
		back.WeaponScritp = drop;
		back.CoinScritp = coins;
		score.TapToContinue = back.gameObject;
		foreach (GameObject hidden in new GameObject[] { score.StageCaption, score.NewLevelCaption, score.TapToContinue }) {
			hidden.SetActive (false);
		}
		level.Go_Back = back;
		Clip scoreClip = score.GetComponent<Clip> ();
		scoreClip.held = new Behaviour[] { score };
		scoreClip.times = new float[] { 0.5f, 1, 1.5f, 2, 2.5f, 3 };
		scoreClip.events = new Action[] { score.setScoreGold, score.setScoreLevel, score.setScoreKill, score.setScoreCombo, score.setScoreTotal, score.showStageNum };

		// The floor: background, the door, the merchant and the old man, and the video button with
		// the start door (half the best floor) on it.
		BackGroundControl ground = Make ("Background", typeof(SpriteRenderer), typeof(BackGroundControl)).GetComponent<BackGroundControl> ();
		ground.BackGround = ground.GetComponent<SpriteRenderer> ();
		ground.FloorImage = Sprites ("Floor", 4);
		ground.BackgroundImage = Sprites ("Wall", 4);
		ground.DoorImage = Sprites ("Door", 4);
		ground.Floor = new SpriteRenderer[] { Make ("Background/Floor0", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> (), Make ("Background/Floor1", typeof(SpriteRenderer)).GetComponent<SpriteRenderer> () };
		// The ground the characters land on, below y -3.
		GameObject floor = Make ("Background/Ground", typeof(BoxCollider2D));
		floor.tag = "Floor";
		floor.transform.position = new Vector3 (0, -3.5f, 0);
		floor.GetComponent<BoxCollider2D> ().size = new Vector2 (16, 1);
		DoorClick door = Make ("Background/Door", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(DoorClick)).GetComponent<DoorClick> ();
		door.transform.position = new Vector3 (5, -1.5f, 0);
		door.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 3);
		door.Level_Manager = level;
		door.StopBtn = stopBtn;
		door.StopBtn_stage1 = stopBtn1;
		ground.Door = door.GetComponent<SpriteRenderer> ();
		ground.DoorEffect = Make ("Background/DoorEffect", typeof(SpriteRenderer));
		ground.DoorParticle = Make ("Background/DoorParticle", typeof(ParticleSystem)).GetComponent<ParticleSystem> ();
		// The merchant opens the shop at the tower's prices.
		ground.Businessman = Make ("Background/Businessman", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(MMClick)).GetComponent<SpriteRenderer> ();
		ground.Businessman.transform.position = new Vector3 (-2, -1.5f, 0);
		ground.Businessman.GetComponent<BoxCollider2D> ().size = new Vector2 (1.5f, 3);
		Bars (lng);
		MysteriousMerchant mm = Make ("UGUI", typeof(MysteriousMerchant)).GetComponent<MysteriousMerchant> ();
		Button shopClose = Shop (lng, labels);
		shopClose.onClick.AddListener (mm.closeShopPage);
		PopoutScale shopPopout = Host.Find ("UGUI/ShopPage").AddComponent<PopoutScale> ();
		shopPopout.mask = Make ("UGUI/ShopMask", typeof(Image)).GetComponent<Image> ();
		shopPopout.mask.enabled = false;
		Host.Find ("UGUI/ShopPage").GetComponent<ShopMall> ().CDS = coins;
		level.businessman = ground.Businessman.gameObject;
		ground.OldMan = Make ("Background/OldMan", typeof(SpriteRenderer));
		level.BackGround_Control = ground;
		UnityAds ads = Make ("UnityAds", typeof(BoxCollider2D), typeof(UnityAds)).GetComponent<UnityAds> ();
		ads.transform.position = new Vector3 (1, -1.5f, 0);
		ads.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		Make ("UnityAds/text", typeof(TextMesh));
		// As released: no stage field, and the button only from a best floor of 20.
		ads.testmode = false;
		ads.TT = Make ("UGUI/StageInput", typeof(Image), typeof(InputField)).GetComponent<InputField> ();
		ads.TT.gameObject.SetActive (false);
		ads.StopBtn = stopBtn;
		ads.StopBtn_stage1 = stopBtn1;
		ads.Lng_Control = lng;
		ground.UnityAds = ads.gameObject;
		StartDoor start = Make ("UnityAds/StartDoor", typeof(BoxCollider2D), typeof(StartDoor)).GetComponent<StartDoor> ();
		start.transform.position = new Vector3 (1, -3, 0);
		start.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		start.Door_Click = ads;
		lng.TextGroup [0].Text_arr = labels.ToArray ();
	}
}
