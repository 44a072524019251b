/*
 * Drives the saved-data store through Base64 after Play.Run has deleted the device's PlayerPrefs
 * file, so each test starts with nothing saved. Balances are read with consumeGold(-1) and
 * consumeCrystal(-1). A charge returns -1 once it has taken the sum and -2 when the balance is
 * short. The currency-bar test makes the bar's label objects with Scenes.Make before one
 * Host.Frame, so the bar has them on its first frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SaveStoreTests {

	// The town's currency bar seeds the store on a first start, and a charge through it leaves the
	// label and the saved balance equal.
	[Fact]
	public void CurrencyBarChargeLeavesTheBalanceRight () {
		Play.Run ();
		Scenes.Make ("UGUI/Currencies/CrystalBar/Amount", typeof(Text));
		Scenes.Make ("UGUI/Currencies/GoldBar/Amount", typeof(Text));
		ConsumableInfo bar = Scenes.Make ("UGUI/TopUI", typeof(ConsumableInfo)).GetComponent<ConsumableInfo> ();
		Host.Frame ();
		// After the bar's first frame on a fresh device, the gold reads zero.
		Assert.Equal (0, Base64.consumeGold (-1));
		Base64.depositGold (5000);
		Base64.depositCrystal (30);
		bar.refreshCurrencies ();
		bar.consumeGold (1200, "test");
		bar.consumeCrystal (5, "test");
		// 5000 - 1200 = 3800 and 30 - 5 = 25: the bar's charges reach the saved balances.
		Assert.Equal (3800, Base64.consumeGold (-1));
		Assert.Equal (25, Base64.consumeCrystal (-1));
		// The label uses the n0 format, whose group separator follows the current culture, so the
		// expected text is formatted the same way.
		Assert.Equal ((3800).ToString ("n0"), GameObject.Find ("UGUI/Currencies/GoldBar/Amount").GetComponent<Text> ().text);
		// initCurrency does not overwrite an existing balance: seeding 100 and 100 now leaves 3800
		// in place.
		Base64.initCurrency (100, 100);
		Assert.Equal (3800, Base64.consumeGold (-1));
	}

	[Fact]
	public void ConsumeReadsRefusesOrTakes () {
		Play.Run ();
		Base64.writeGold (100);
		// Asking for 101 of 100 is refused with -2, and the balance is untouched, as the next read
		// of 100 shows.
		Assert.Equal (-2, Base64.consumeGold (101));
		Assert.Equal (100, Base64.consumeGold (-1));
		// Spending exactly the whole balance is allowed, answers -1 and leaves zero.
		Assert.Equal (-1, Base64.consumeGold (100));
		Assert.Equal (0, Base64.consumeGold (-1));
		Assert.Equal (-2, Base64.consumeCrystal (1));
	}

	[Fact]
	public void StashHeroAndItemsReadBackAsSaved () {
		Play.Run ();
		Base64.StashInWeapon (new Vector3 (3, 40, 77));
		// The array overload appends after the single one: the stash reads back 3, 5, 7 in saving
		// order, each Vector3 widened with w = 0.
		Base64.StashInWeapon (new Vector3[] { new Vector3 (5, 60, 90), new Vector3 (7, 1, 2) });
		Vector4[] stash = Base64.GetWeapon ();
		Assert.Equal (new[] { 3f, 5f, 7f }, System.Array.ConvertAll (stash, w => w.x));
		Assert.Equal (new Vector4 (5, 60, 90, 0), stash [1]);
		WeaponInStash kept = new WeaponInStash (9, "劍", 180, 9, 4) { level = 12 };
		// SaveAllWeapons replaces the stash and keeps (relativeNo, level, atk, skill), so the read
		// is (9, 12, 9, 4) without name or price.
		Base64.SaveAllWeapons (new List<WeaponInStash> { kept });
		Assert.Equal (new[] { new Vector4 (9, 12, 9, 4) }, Base64.GetWeapon ());
		Base64.SaveCurWep (kept);
		WeaponInStash cur = Base64.GetCurWep ();
		Assert.Equal (new object[] { 9, "劍", 180, 12, 9, 4 }, new object[] { cur.relativeNo, cur.name, cur.price, cur.level, cur.atk, cur.skill });

		CharAttr hero = new CharAttr ();
		hero.init (1, "Hero", new float[] { 12, 50, 5, 150 }, new int[] { 2, 3, 0, 1 }, 3, new Vector2 (100, 20));
		Base64.saveChar (hero);
		CharAttr read = Base64.loadChar ();
		Assert.Equal (new object[] { 1, "Hero", 3f, new Vector2 (100, 20) }, new object[] { read.charNo, read.charName, read.height, read.reflectForce });
		Assert.Equal (hero.attr, read.attr);
		Assert.Equal (hero.attrLevel, read.attrLevel);
		// A comma-separated string is accepted too; its fourth field, 60, becomes attr[1].
		Base64.saveChar ("0,Knight,8,60,2,120,1,1,1,1,3,100,20");
		Assert.Equal (60f, Base64.loadChar ().attr [1]);

		int[] slots = { 4, -1, 0, -1, -1, -1, -1, -1, -1, 21 };
		Base64.saveAllItems (slots);
		Assert.Equal (slots, Base64.loadAllItems ());
	}

	// A new player: nothing saved reads as zero, empty or the defaults, never null; each key reads
	// back only with the pair it was saved with.
	[Fact]
	public void MissingKeysReadAsANewPlayer () {
		Play.Run ();
		Assert.Equal (0, Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14));
		Assert.Equal ("", Base64.loadChar ().charName);
		Assert.Equal (new float[4], Base64.loadChar ().attr);
		Assert.Empty (Base64.GetWeapon ());
		Assert.Equal (1, Base64.GetCurWep ().atk);
		Assert.Equal (new string ('0', 31), Base64.getCategoryList ());
		Assert.All (Base64.loadAllItems (), s => Assert.Equal (-1, s));
		Base64.saveEncrypted ("HIGHESTLEVEL", 230, 12, 14);
		Base64.saveScroll (1);
		Base64.saveScroll (1);
		Assert.Equal (230, Base64.loadDecrypted ("HIGHESTLEVEL", 12, 14));
		// The two saveScroll(1) calls add up to 2 under SCROLL.
		Assert.Equal (2, Base64.loadDecrypted ("SCROLL", 6, 27));
		Assert.NotEqual ("230", PlayerPrefs.GetString ("HIGHESTLEVEL"));
	}
}
