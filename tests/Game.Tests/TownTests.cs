/*
 * Drives the town scene end to end through the Play, Host and Base64 helpers and checks what a
 * player sees and what gets saved. Town is the shared entry: it starts the server, signs up a
 * fresh account, records one login so the member counts as returning, runs an optional setup, then
 * taps through to scene 1. Setup code therefore runs after login but before the town starts, so
 * values it saves are read on the town's first frame. Upload runs a DBIO coroutine on the
 * AudioManager object and waits briefly for it to finish. Panel state is read through
 * localScale.x, where 0 means closed and 1 means fully open.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TownTests {

	/// <summary>A logged-in member who has played before; the setup runs before their tap takes them to the town.</summary>
	public static void Town (System.Action setup = null) {
		Play.Server ();
		Play.Run (LoginTests.SignUpAndLogIn (LoginTests.NewAccount ()));
		// Without this recorded login the title tap sends a new member to scene 5 instead of the
		// town, as WayInTests shows.
		Upload (DBIO.dbLoginTimes (1));
		if (setup != null) {
			setup ();
		}
		Play.More ("tap 0 0", "wait 1");
		Assert.Equal (1, Application.loadedLevel);
	}

	public static string Text (string path) {
		return Host.Find (path).GetComponent<Text> ().text;
	}

	static float Scale (string path) {
		return Host.Find (path).transform.localScale.x;
	}

	static float CameraX () {
		return Host.Find ("Main Camera").transform.position.x;
	}

	public static void Upload (System.Collections.IEnumerator sync) {
		// The coroutine needs a live MonoBehaviour to run on, and the AudioManager object is used
		// for that.
		Host.Find ("AudioSource").GetComponent<AudioManager> ().StartCoroutine (sync);
		Play.More ("wait 0.1");
	}

	[Fact]
	public void StartShowsTheCatalogueRecordCurrenciesAndTranslatedTexts () {
		Town (() => {
			// A record of 523 is saved, but after start both the billboard and the stored value
			// read 400.
			Base64.saveEncrypted ("HIGHESTLEVEL", 523, 12, 14);
			Base64.initCurrency (1234, 5);
		});
		Assert.Equal ("Best sweep\n400 floors", Text ("Canvas/Billboard/Text"));
		Assert.Equal (400, Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14));
		Assert.Equal ("1,234", Text ("UGUI/Currencies/GoldBar/Amount"));
		Assert.Equal ("5", Text ("UGUI/Currencies/CrystalBar/Amount"));
		Assert.Equal ("Shop", Text ("UGUI/Buttons/Shop"));
		Assert.False (Host.Find ("UGUI/LoadSceneMask").GetComponent<Image> ().enabled);
		Assert.Equal (0, Scale ("UGUI/CharPage"));
		Deliverer del = Host.Find ("Deliverer").GetComponent<Deliverer> ();
		// The deliverer holds 22 items numbered 0 to 21, in that order.
		Assert.Equal (Enumerable.Range (0, 22), del.ItemDataLists.Select (item => item.itemNo));
		float x = Host.Find ("Canvas/Marquee/Msg1").transform.position.x;
		Play.More ("wait 1");
		// After one second the marquee message has moved left.
		Assert.True (Host.Find ("Canvas/Marquee/Msg1").transform.position.x < x);
	}

	// The shop and blacksmith panels open once the camera has arrived; while one is open the
	// buildings and the other menu buttons do nothing; closing restores both.
	[Fact]
	public void MenuButtonsMoveTheCameraThenOpenThePanel () {
		Town ();
		Play.More ("click UGUI/Buttons/Blacksmith");
		Assert.Equal (0, Scale ("UGUI/Blacksmith"));
		Play.More ("wait 1");
		// The camera settles at x -2 for the blacksmith, -6 for the shop and 2 for the bar.
		Assert.Equal (-2, CameraX ());
		Assert.Equal (1, Scale ("UGUI/Blacksmith"));
		Assert.False (Host.Find ("Main Camera").GetComponent<FocusOn> ().enabled);
		// With the blacksmith panel open, neither the Char button nor the Bar building opens
		// anything.
		Play.More ("click UGUI/Buttons/Char", "click City/Buildings/Bar", "wait 1");
		Assert.Equal (0, Scale ("UGUI/CharPage"));
		Assert.Equal (0, Scale ("UGUI/LoadLevelPopout/ConfirmWindow"));
		Play.More ("click UGUI/Blacksmith/Window/Close", "wait 1", "click UGUI/Buttons/Shop", "wait 1");
		Assert.Equal (0, Scale ("UGUI/Blacksmith"));
		Assert.Equal (-6, CameraX ());
		Assert.Equal (1, Scale ("UGUI/ShopPage"));
		// A menu button does nothing until the closing panel has shrunk away.
		Play.More ("click UGUI/ShopPage/Window/Close", "click UGUI/Buttons/Char", "wait 1");
		Assert.Equal (0, Scale ("UGUI/ShopPage"));
		Assert.Equal (0, Scale ("UGUI/CharPage"));
		Play.More ("click UGUI/Buttons/Char", "wait 1");
		Assert.Equal (1, Scale ("UGUI/CharPage"));
	}

	[Fact]
	public void BarAndTowerAskFirstThenGoThroughTheLoader () {
		Town ();
		Play.More ("click UGUI/Buttons/Bar", "wait 1");
		Assert.Equal (2, CameraX ());
		Assert.Equal ("Bar", Text ("UGUI/LoadLevelPopout/ConfirmWindow/Title"));
		// Tapping the world at x 6 brings up the tower's confirm window.
		Play.More ("click UGUI/LoadLevelPopout/ConfirmWindow/Cancel", "wait 1", "tap 6 0", "wait 1");
		Assert.Equal ("Endless Tower", Text ("UGUI/LoadLevelPopout/ConfirmWindow/Title"));
		Play.More ("click UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "wait 0.5");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void TappingTheShopOpensItAndShowsTheTopBarsInsteadOfTheBanner () {
		Town ();
		// The first shop visit is opened and closed before the check, so the TopUI assertion tests
		// the state left after closing.
		Play.More ("tap -6 0", "wait 1", "click UGUI/ShopPage/Window/Close", "wait 1");
		Assert.False (Host.Find ("UGUI/TopUI").activeSelf);
		Play.More ("tap -6 0", "wait 1");
		Assert.Equal (1, Scale ("UGUI/ShopPage"));
		Assert.True (Host.Find ("UGUI/TopUI").activeSelf);
		Assert.True (Host.Find ("UGUI/Currencies").activeSelf);
	}

	[Fact]
	public void DraggingMovesTheCameraWithinItsBorders () {
		Town ();
		Play.More ("drag 0 -5 3 -5");
		// The camera starts at 0, so a 3-unit drag to the right moves it to -3, give or take two
		// decimal places.
		Assert.Equal (-3, CameraX (), 2);
		Play.More ("drag 0 -5 -20 -5", "wait 0.5");
		// From -3, a 20-unit drag to the left would reach 17, but it is held at the right border
		// of 6 once it has settled.
		Assert.Equal (6, CameraX ());
	}

	[Fact]
	public void UpgradingAStatCostsGoldAndClosingSavesTheHero () {
		Town (() => Base64.initCurrency (100, 0));
		Play.More ("click UGUI/Buttons/Char", "wait 1", "click UGUI/CharPage/Window/AttrTable/AddBtns/AddAtkBtn");
		Assert.Equal ("20", Text ("UGUI/CharPage/Window/AttrTable/Values/AtkSlot/AtkText"));
		Assert.Equal ("5", Text ("UGUI/CharPage/Window/AttrTable/AddBtns/AddAtkBtn/Price"));
		Assert.Equal (99, Base64.consumeGold (-1));
		Play.More ("click UGUI/CharPage/Window/Close", "wait 1");
		// The stat level is only checked after closing, because closing the page saves the hero.
		Assert.Equal (1, Base64.loadChar ().attrLevel [0]);
		Assert.Equal (0, Scale ("UGUI/CharPage"));
	}

	// The balance must exceed the cost; a stat at its maximum shows MAX and its button stops.
	[Fact]
	public void UpgradeRefusesAShortBalanceAndStopsAtTheMaximum () {
		Town (() => {
			Base64.initCurrency (1, 0);
			// The character string is saved before the town loads so that the page shows its
			// stats, including a health stat already at its maximum.
			Base64.saveChar ("0,雷恩,10,50,0,100,0,400,0,0,3,100,20");
		});
		Play.More ("click UGUI/Buttons/Char", "wait 1", "click UGUI/CharPage/Window/AttrTable/AddBtns/AddAtkBtn");
		// A balance of 1 against a cost of 1 is refused, because the balance must exceed the cost.
		Assert.Equal ("Not enough balance.", Text ("UGUI/Message/Text"));
		Assert.Equal (1, Base64.consumeGold (-1));
		Assert.Equal (0, Base64.loadChar ().attrLevel [0]);
		Assert.Equal ("MAX", Text ("UGUI/CharPage/Window/AttrTable/AddBtns/AddHpBtn/Price"));
		Assert.False (Host.Find ("UGUI/CharPage/Window/AttrTable/AddBtns/AddHpBtn").GetComponent<Button> ().enabled);
	}

	// The tap that takes the gift does nothing else, even on a building; the next tap enters.
	[Fact]
	public void TheAppleTreeGivesOneToThreeCrystals () {
		Town ();
		// The tap on the shop right after taking the gift must not log an entry.
		Assert.DoesNotContain ("enter house", Play.More ("click UGUI/AppleTree", "wait 0.5", "tap -6 0", "wait 0.5"));
		int crystals = Base64.consumeCrystal (-1);
		Assert.InRange (crystals, 1, 3);
		Assert.Equal (crystals.ToString (), Text ("UGUI/Currencies/CrystalBar/Amount"));
		Assert.Equal ("Obtained " + crystals + " crystals", Text ("UGUI/Message/Text"));
		Assert.False (Host.Find ("UGUI/AppleTreeUI/Merchant").activeSelf);
		Assert.Contains ("enter house:0", Play.More ("tap -6 0"));
	}

	// The server's stash and the current weapon unlock their boxes; the rest stay "???".
	[Fact]
	public void TheCollectionUnlocksOwnedWeapons () {
		Town (() => {
			Base64.StashInWeapon (new Vector3 (5, 10, 100));
			Upload (DBIO.dbOwnedWep ());
		});
		// The 31-character list has a '1' at index 5, which matches the unlocked WeaponBox5, and a
		// '0' at index 1, which matches the "???" on WeaponBox1.
		Assert.Equal ("1000010" + new string ('0', 24), Base64.getCategoryList ());
		Assert.Equal ("???", Text ("UGUI/Category/CategoryMask/Boxes/WeaponBox1/Text"));
		Assert.NotNull (Host.Find ("UGUI/Category/CategoryMask/Boxes/WeaponBox5").GetComponentInChildren<New_S> ());
		Play.More ("click UGUI/Buttons/Category", "wait 1", "click UGUI/Category/CategoryMask/Boxes/WeaponBox5", "wait 0.5");
		Assert.Equal (Text ("UGUI/Category/CategoryMask/Boxes/WeaponBox5/Text"), Text ("UGUI/Description/Window/NameText"));
		Assert.NotEqual ("???", Text ("UGUI/Description/Window/NameText"));
	}

	// The boxes scroll by drag and by the slider, each keeping the other in step, from the first
	// row (y 2) to the last (y 12).
	[Fact]
	public void TheCollectionScrollsByDragAndBySlider () {
		Town ();
		Slider slider = Host.Find ("UGUI/Category/Slider").GetComponent<Slider> ();
		Transform boxes = Host.Find ("UGUI/Category/CategoryMask/Boxes").transform;
		Play.More ("click UGUI/Buttons/Category", "wait 1", "drag -12 0 -12 5");
		// The boxes start at y 2 and the scroll range is 10, so a 5-unit drag gives y 7 and a
		// slider value of (7-2)/10 = 0.5.
		Assert.Equal (7, boxes.position.y, 2);
		Assert.Equal (0.5f, slider.value, 2);
		Play.More ("drag -12 0 -12 20");
		Assert.Equal (12, boxes.position.y);
		Assert.Equal (1, slider.value);
		Play.More ("slide UGUI/Category/Slider 0.25");
		// A slider value of 0.25 maps to 2 + 0.25 × 10 = 4.5.
		Assert.Equal (4.5f, boxes.position.y, 2);
		Play.More ("drag -12 0 -12 -20");
		Assert.Equal (2, boxes.position.y);
		Assert.Equal (0, slider.value);
	}

	// Escape opens the dialog; once its buttons have grown a second Escape cancels; Yes quits.
	[Fact]
	public void EscapeAsksBeforeLeaving () {
		Town ();
		Play.More ("key Escape", "wait 1");
		Assert.Equal ("Leave the game?", Text ("UGUI/ConfirmLeave/Message/Text"));
		// The No button reaching full scale shows the dialog has finished growing, and only then
		// does a second Escape cancel it.
		Assert.Equal (1, Scale ("UGUI/ConfirmLeave/No"));
		Play.More ("key Escape", "wait 0.1");
		Assert.False (Host.Find ("UGUI/ConfirmLeave/Message").activeSelf);
		Assert.Equal (0, Scale ("UGUI/ConfirmLeave/Yes"));
		// A third Escape reopens the dialog, and its buttons get a second to grow before Yes is
		// clicked.
		Play.More ("key Escape", "wait 1", "click UGUI/ConfirmLeave/Yes", "wait 1");
		Assert.True (Host.ended);
	}
}
