/*
 * Drives the town's blacksmith window through scripted input and checks what it shows and what it
 * saves. Blacksmith seeds a hero, gold, a two-weapon stash, a current weapon and two scrolls, and
 * uploads them to the server. It then deletes the device's stash and takes the scrolls back, so
 * the window can only show what it downloads. Each test starts from that state and clicks slots,
 * confirm windows or the close button. It then reads labels, the Deliverer component and the
 * values Base64 has saved. Name builds the expected label text, so the asserts do not depend on
 * the device language.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BlacksmithTests {

	/// <summary>
	/// Path prefix of the weapon slot list; slots are Wep0, Wep1 and on, in stash order.
	/// </summary>
	const string Slots = "UGUI/Blacksmith/Window/Mask/WepSlots/";

	// The server keeps two stashed weapons, the current one (7, level 4, attack 40) and two scrolls;
	// the device keeps none of them, so the blacksmith shows what it downloads. The device has a
	// hero, so the character page uploads nothing at start.
	public static void Blacksmith (int gold = 0) {
		TownTests.Town (() => {
			Base64.saveChar ("0,雷恩,10,50,0,100,0,0,0,0,3,100,20");
			Base64.initCurrency (gold, 0);
			// Each vector is (weapon number, level, attack); GetWeapon hands them back as Vector4s
			// whose fourth component, the skill, is zero.
			Base64.StashInWeapon (new Vector3[] { new Vector3 (3, 5, 30), new Vector3 (12, 8, 90) });
			WeaponInStash current = new WeaponInStash (7, "", 800, 40, 0);
			current.level = 4;
			Base64.SaveCurWep (current);
			Base64.saveScroll (2);
			// The upload runs while the device still holds everything; only after it are the stash
			// key deleted and the scrolls removed, which leaves the server's copy as the only
			// source.
			TownTests.Upload (DBIO.dbAcc ());
			PlayerPrefs.DeleteKey ("STASHINWEAPON");
			Base64.saveScroll (-2);
		});
		// Opens the window and gives it a second to download.
		Play.More ("click UGUI/Buttons/Blacksmith", "wait 1");
	}

	/// <summary>
	/// Translates the Deliverer catalogue's name for a weapon number through the blacksmith's own
	/// language control, giving the exact text a slot or the current-weapon label should show.
	/// </summary>
	static string Name (int weapon) {
		return Host.Find ("UGUI/Blacksmith").GetComponent<BlacksmithSys> ().Lng_Control.Lng_translation (Host.Find ("Deliverer").GetComponent<Deliverer> ().WC [weapon].wepName);
	}

	[Fact]
	public void OpeningListsTheServersStashCurrentWeaponAndScrolls () {
		Blacksmith ();
		Assert.Equal (Name (3), TownTests.Text (Slots + "Wep0/Name"));
		Assert.Equal (Name (12), TownTests.Text (Slots + "Wep1/Name"));
		// Only two weapons are stashed, so the third slot exists but stays hidden.
		Assert.False (Host.Find (Slots + "Wep2/Name").activeInHierarchy);
		Assert.Equal (Name (7), TownTests.Text ("UGUI/Blacksmith/Window/CurWep/WepName"));
		Assert.Equal ("Damage: 40", TownTests.Text ("UGUI/Blacksmith/Window/CurWep/Atk"));
		Assert.Equal (4, Base64.GetCurWep ().level);
		Assert.Equal ("2", TownTests.Text ("UGUI/Blacksmith/Window/Scroll/Text"));
		Assert.False (Host.Find ("UGUI/Blacksmith/Window/UHAVENOWEP").activeSelf);
	}

	[Fact]
	public void EquipSwapsWithTheCurrentWeaponAndRaisesTheHerosAttack () {
		Blacksmith ();
		string output = Play.More ("click " + Slots + "Wep1/Equip");
		Assert.Contains ("Analytics EquipWeapon {OldWeaponNo: 7, OldWeaponAtk: 40, OldWeaponSkill: 0, NewWeaponNo: 12", output);
		Assert.Equal (12, Base64.GetCurWep ().relativeNo);
		// The old weapon takes over the slot the equipped one left.
		Assert.Equal (Name (7), TownTests.Text (Slots + "Wep1/Name"));
		Deliverer del = Host.Find ("Deliverer").GetComponent<Deliverer> ();
		Assert.Equal (new Vector4 (12, 8, 90, 0), del.CurrentWeapon);
		// The hero's attack is the saved base attack plus the new weapon's 90.
		Assert.Equal (Base64.loadChar ().attr [0] + 90, del.MainChar.attr [0]);
		Play.More ("click UGUI/Blacksmith/Window/Close", "wait 1");
		// Only closing writes the stash, with weapon 7 keeping its level 4 and attack 40.
		Assert.Equal (new[] { new Vector4 (3, 5, 30, 0), new Vector4 (7, 4, 40, 0) }, Base64.GetWeapon ());
	}

	// Opening the blacksmith and equipping redraw the collection, whose names stay in the device language.
	[Fact]
	public void TheCollectionsNamesStayTranslatedAfterARefresh () {
		Blacksmith ();
		Play.More ("click " + Slots + "Wep1/Equip");
		// Collection boxes are named by weapon number.
		Assert.Equal (Name (7), TownTests.Text ("UGUI/Category/CategoryMask/Boxes/WeaponBox7/Text"));
		Assert.Equal (Name (12), TownTests.Text ("UGUI/Category/CategoryMask/Boxes/WeaponBox12/Text"));
	}

	// One weapon sells for twenty times its attack; selling all empties the saved stash.
	[Fact]
	public void SellingPaysGoldAndSavesTheStash () {
		Blacksmith ();
		Play.More ("click " + Slots + "Wep0/Sell", "wait 0.5");
		// Weapon 3 has attack 30, so 30 × 20 = 600.
		Assert.Equal ("600", TownTests.Text ("UGUI/Blacksmith/ConfirmWindow/Confirm/Amount"));
		Play.More ("click UGUI/Blacksmith/ConfirmWindow/Confirm", "wait 0.5");
		Assert.Equal (600, Base64.consumeGold (-1));
		Assert.Equal (new[] { new Vector4 (12, 8, 90, 0) }, Base64.GetWeapon ());
		Assert.Equal ("600", TownTests.Text ("UGUI/Currencies/GoldBar/Amount"));
		Play.More ("click UGUI/Blacksmith/Window/SellAll", "wait 0.5", "click UGUI/Blacksmith/ConfirmWindow/Confirm", "wait 0.5");
		// The remaining weapon has attack 90: 600 + 90 × 20 = 2400.
		Assert.Equal (2400, Base64.consumeGold (-1));
		// An empty stash removes the key instead of saving an empty list.
		Assert.False (PlayerPrefs.HasKey ("STASHINWEAPON"));
		Assert.True (Host.Find ("UGUI/Blacksmith/Window/UHAVENOWEP").activeSelf);
	}

	// Each enchant takes 10,000 gold and a scroll and draws a skill other than "none".
	[Fact]
	public void EnchantTakesGoldAndAScrollAndDrawsASkill () {
		// Exactly enough gold for two enchants at 10,000 each.
		Blacksmith (20000);
		for (int i = 0; i < 2; i++) {
			Play.More ("click UGUI/Blacksmith/Window/Enchant", "wait 0.5", "click UGUI/Blacksmith/ConfirmWindow/Confirm", "wait 1.5");
			Assert.InRange (Base64.GetCurWep ().skill, 1, 20);
		}
		Assert.Equal (0, Base64.consumeGold (-1));
		Assert.Equal (0, Base64.loadDecrypted ("SCROLL", 6, 27));
		// The label's level is (skill − 1) mod 5 + 1; skill 12 gives 11 mod 5 + 1 = Lv2.
		Assert.EndsWith ("Lv" + ((Base64.GetCurWep ().skill - 1) % 5 + 1), TownTests.Text ("UGUI/Blacksmith/Window/CurWep/Enchant"));
		// The fourth component of CurrentWeapon carries the skill.
		Assert.Equal (Base64.GetCurWep ().skill, (int)Host.Find ("Deliverer").GetComponent<Deliverer> ().CurrentWeapon.w);
	}

	[Fact]
	public void EnchantSaysWhatIsMissing () {
		// One gold short of an enchant.
		Blacksmith (9999);
		Play.More ("click UGUI/Blacksmith/Window/Enchant", "wait 0.5", "click UGUI/Blacksmith/ConfirmWindow/Confirm");
		Assert.Equal ("Not enough gold", TownTests.Text ("UGUI/Message/Text"));
		// Gold reaches 10,000 while both scrolls are taken away, so the second attempt fails on
		// scrolls alone.
		Base64.depositGold (1);
		Base64.saveScroll (-2);
		Play.More ("wait 2", "click UGUI/Blacksmith/Window/Enchant", "wait 0.5", "click UGUI/Blacksmith/ConfirmWindow/Confirm");
		Assert.Equal ("Not enough enchant scrolls", TownTests.Text ("UGUI/Message/Text"));
		// A refused enchant takes neither gold nor skill.
		Assert.Equal (10000, Base64.consumeGold (-1));
		Assert.Equal (0, Base64.GetCurWep ().skill);
	}

	[Fact]
	public void TheListScrollsByDragAndBySlider () {
		Blacksmith ();
		Play.More ("drag 10 0 10 3");
		Assert.Equal (3, Host.Find (Slots).transform.position.y, 1);
		Assert.True (Host.Find ("UGUI/Blacksmith/Slider").GetComponent<Slider> ().value > 0);
		Play.More ("slide UGUI/Blacksmith/Slider 0.5");
		Assert.Equal (38.25f, Host.Find (Slots).transform.position.y, 2);
		Play.More ("drag 10 0 10 -80");
		// A drag far past the end stops the list at -0.25.
		Assert.Equal (-0.25f, Host.Find (Slots).transform.position.y);
	}

	// Closing uploads the stash: a device that lost it gets it back from the server.
	[Fact]
	public void ClosingSavesAndSyncsTheStash () {
		Blacksmith ();
		Play.More ("click " + Slots + "Wep0/Sell", "wait 0.5", "click UGUI/Blacksmith/ConfirmWindow/Confirm", "wait 0.5",
			"click UGUI/Blacksmith/Window/Close", "wait 1");
		PlayerPrefs.DeleteKey ("STASHINWEAPON");
		// The device lost its stash, so only the server's copy can restore the one left after the
		// sale.
		TownTests.Upload (DBIO.getOWepViaDb ());
		Assert.Equal (new[] { new Vector4 (12, 8, 90, 0) }, Base64.GetWeapon ());
		Assert.Equal (7, Base64.GetCurWep ().relativeNo);
	}
}
