/*
 * Exercises the shop page in town and in the tower by clicking its UI paths with Play.More, then
 * checking the saved currencies and item slots through Base64. Shop applies the balances and any
 * other saved data inside TownTests.Town's setup, so they are in place before the town loads. It
 * then opens the page. Buy clicks a good and then the confirm window's Buy. Each check afterwards
 * reads the store, the Deliverer's slots or a label.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests {

	const string Window = "UGUI/ShopPage/Window/";
	/// <summary>
	/// The paged merchandise; goods are addressed below as PageN/MN under it.
	/// </summary>
	const string Goods = Window + "MerchandizeMask/Merchandize/";

	static void Shop (int gold, int crystal, System.Action setup = null) {
		TownTests.Town (() => {
			Base64.initCurrency (gold, crystal);
			if (setup != null) {
				setup ();
			}
		});
		Play.More ("click UGUI/Buttons/Shop", "wait 1");
	}

	// Page i, place j of the shop, then the confirm window's Buy.
	static void Buy (int page, int place) {
		// Each half-second wait gives the confirm window time to open, and then the purchase time
		// to finish, before the next command.
		Play.More ("click " + Goods + "Page" + page + "/M" + place, "wait 0.5", "click " + Window + "ConfirmWindow/Buy", "wait 0.5");
	}

	static int[] Slots () {
		// Reads the slots held by the scene's Deliverer rather than the saved store.
		return Host.Find ("Deliverer").GetComponent<Deliverer> ().itemSlots;
	}

	[Fact]
	public void BuyingWithGoldAndCrystalFillsTheFirstFreeSlots () {
		Shop (1000, 10);
		Buy (0, 0);
		// The balances show the prices: 1000 to 900 for page 0 place 0, 10 to 5 crystal for page 1
		// place 2. The items, 0 and 6, land in slots 0 and 1.
		Buy (1, 2);
		Assert.Equal (new[] { 0, 6 }, Base64.loadAllItems ().Take (2));
		Assert.Equal (900, Base64.consumeGold (-1));
		Assert.Equal (5, Base64.consumeCrystal (-1));
		Assert.True (Host.Find (Window + "Inventory/DisplayMask/Slots/Slot1/Item").GetComponent<Image> ().enabled);
		Assert.Equal ("900", TownTests.Text ("UGUI/Currencies/GoldBar/Amount"));
	}

	// Not enough takes nothing; a full inventory gives back what was taken.
	[Fact]
	public void ShortBalanceAndFullInventoryKeepTheMoney () {
		Shop (150, 0);
		Buy (0, 0);
		// 150 buys one item at 100, then this second Buy finds 50 and takes nothing.
		Buy (0, 0);
		Assert.Equal ("Not enough balance", TownTests.Text ("UGUI/Message/Text"));
		Assert.Equal (50, Base64.consumeGold (-1));
		Base64.depositGold (200);
		// At 250 a second item fills slot 1 and leaves 150; the third slot still reads -1.
		Buy (0, 0);
		Assert.Equal (new[] { 0, 0, -1 }, Base64.loadAllItems ().Take (3));
		// Both usable slots are now taken: the gold ends at 150 again and the slots are unchanged.
		Buy (0, 0);
		Assert.Equal ("The item slots are full", TownTests.Text ("UGUI/Message/Text"));
		Assert.Equal (150, Base64.consumeGold (-1));
		Assert.Equal (new[] { 0, 0, -1 }, Base64.loadAllItems ().Take (3));
	}

	// Crystal buys gold and inventory slots, up to ten slots.
	[Fact]
	public void CrystalBuysGoldAndSlotsUpToTen () {
		// MAXSLOTS is saved as 9 before the town loads, one below the cap of ten.
		Shop (0, 70, () => Base64.saveEncrypted ("MAXSLOTS", 9, 5, 7));
		// Page 3 place 0 gives 5000 gold and page 2 place 2 adds a slot; together they cost 40
		// crystal, 70 down to 30.
		Buy (3, 0);
		Assert.Equal (5000, Base64.consumeGold (-1));
		Buy (2, 2);
		Assert.Equal (10, Base64.loadDecrypted ("MAXSLOTS", 5, 7));
		Assert.Equal (30, Base64.consumeCrystal (-1));
		// At ten slots the add-slot purchase is refused without a charge, and its button is
		// hidden.
		Buy (2, 2);
		Assert.Equal ("No more slots can be added", TownTests.Text ("UGUI/Message/Text"));
		Assert.Equal (30, Base64.consumeCrystal (-1));
		Assert.False (Host.Find (Window + "Inventory/DisplayMask/Slots/AddSlot").activeSelf);
	}

	// The store answers unpaid unless the test says paid; a paid pack is granted once, also after
	// the town was loaded again.
	[Fact]
	public void APackIsGrantedOnlyWhenPaid () {
		Shop (0, 0);
		// While the store answers unpaid, page 4 place 0 leaves BRAVE at 16 and crystal at 0.
		Buy (4, 0);
		Assert.Equal (16, Base64.loadDecrypted ("BRAVE", 16, 21));
		Assert.Equal (0, Base64.consumeCrystal (-1));
		PlayerPrefs.SetInt ("SCENE", 1);
		// Loading level 4 with SCENE set to 1 brings the town back, whose shop the next commands
		// open again.
		Application.LoadLevel (4);
		Play.More ("wait 1", "click UGUI/Buttons/Shop", "wait 1");
		GoogleIAB.paid = true;
		// The flag is cleared in finally, so a failing purchase cannot leave later tests answered
		// paid.
		try {
			Buy (4, 1);
		} finally {
			GoogleIAB.paid = false;
		}
		// The paid pack adds 60 crystal, and the label shows it as well.
		Assert.Equal (60, Base64.consumeCrystal (-1));
		Assert.Equal ("60", TownTests.Text ("UGUI/Currencies/CrystalBar/Amount"));
	}

	[Fact]
	public void DraggingAnItemOntoTheMerchantSellsItAndClosingSavesTheSlots () {
		Shop (0, 0, () => Base64.saveAllItems (new[] { 1, 6, -1, -1, -1, -1, -1, -1, -1, -1 }));
		// The drag runs from the first inventory slot at (-3.5, 1) to the merchant at (4, -3) and
		// opens the sell confirmation.
		Play.More ("drag -3.5 1 4 -3", "wait 0.5");
		Assert.Equal ("Sell it?", TownTests.Text (Window + "ConfirmWindow/ConfirmBuying"));
		// Sells the first item, then drags from the next slot at (-2.5, 1) and sells that one too.
		Play.More ("click " + Window + "ConfirmWindow/Sell", "drag -2.5 1 4 -3", "wait 0.5", "click " + Window + "ConfirmWindow/Sell");
		Assert.Equal (175, Base64.consumeGold (-1));
		Assert.Equal (2, Base64.consumeCrystal (-1));
		// The two sales paid 175 gold and 2 crystal, yet the saved slots still read 1 and 6 until
		// the page is closed.
		Assert.Equal (new[] { 1, 6 }, Base64.loadAllItems ().Take (2));
		Play.More ("click " + Window + "Close", "wait 1");
		// Closing writes the emptied slots back to the store.
		Assert.All (Base64.loadAllItems (), slot => Assert.Equal (-1, slot));
	}

	[Fact]
	public void PagesTurnByDragAndTabsAndShowDescriptions () {
		Shop (0, 0);
		// A one-unit drag to the left turns one page: the merchandise moves from 0 to x = -2. Tab3
		// then gives 3 × -2 = -6.
		Play.More ("drag 0 -1 -1 -1", "wait 1");
		Assert.Equal (-2, Host.Find (Goods).transform.position.x);
		Play.More ("click " + Window + "Tabs/Tab3", "wait 1.5");
		Assert.Equal (-6, Host.Find (Goods).transform.position.x);
		// A drag beside the pages leaves them where the tab put them.
		Play.More ("drag -1 3 -0.5 3", "wait 1");
		Assert.Equal (-6, Host.Find (Goods).transform.position.x);
		// Clicking the slot inside a good shows that item's description.
		Play.More ("click " + Goods + "Page0/M1/ItemSlot", "wait 0.5");
		// Item 1's description, in the device language.
		Assert.Equal ("Restores 200 HP.", TownTests.Text ("UGUI/Description/Window/Description"));
	}

	[Fact]
	public void ArrowsMoveTheInventory () {
		Shop (0, 0);
		Play.More ("click " + Window + "Inventory/LeftArrow", "wait 1");
		// LeftArrow moves the slot row to x = 1.4 and disables its own image; RightArrow brings
		// the row back to -3.5.
		Assert.Equal (1.4f, Host.Find (Window + "Inventory/DisplayMask/Slots").transform.position.x);
		Assert.False (Host.Find (Window + "Inventory/LeftArrow").GetComponent<Image> ().enabled);
		Play.More ("click " + Window + "Inventory/RightArrow", "wait 1");
		Assert.Equal (-3.5f, Host.Find (Window + "Inventory/DisplayMask/Slots").transform.position.x);
	}

	// The tower's merchant sells at three times the town's gold prices and no store packs; the
	// hero waits while the shop is open. The door's save keeps what the merchant took and paid.
	[Fact]
	public void TheTowersMerchantTradesAtTowerPricesAndTheDoorKeepsTheTrades () {
		TownTests.Town (() => Base64.initCurrency (1000, 0));
		// The tap at (-2, -1.5) on the tower's rest floor opens the merchant's page.
		Play.More ("click UGUI/Buttons/Tower", "wait 1", "click UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "wait 1", "tap -2 -1.5", "wait 1");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, Host.Find ("UGUI/ShopPage").transform.localScale.x);
		Assert.False (Host.Find ("View/Player").GetComponent<Player_Control> ().enabled);
		// Page 4, with the store packs, has no good in the tower.
		Assert.False (Host.Find (Goods + "Page4/M0").activeSelf);
		Buy (0, 0);
		// The first good costs 300 here, 1000 down to 700: three times the town's 100.
		Assert.Equal (700, Base64.consumeGold (-1));
		Assert.Equal (0, Slots () [0]);
		Play.More ("drag -3.5 1 4 -3", "wait 0.5", "click " + Window + "ConfirmWindow/Sell", "wait 0.5");
		// The sale price comes from the Deliverer's data for item 0, the item just bought.
		int gold = 700 + Host.Find ("Deliverer").GetComponent<Deliverer> ().ItemDataLists [0].sellAmount;
		Assert.Equal (gold, Base64.consumeGold (-1));
		Play.More ("click " + Window + "Close", "wait 1");
		Assert.True (Host.Find ("View/Player").GetComponent<Player_Control> ().enabled);
		Assert.True (Host.Find ("Background").GetComponent<BackGroundControl> ().enableNonUIClick);
		Play.More ("click Background/Door", "wait 0.5");
		Assert.Equal (gold, Base64.consumeGold (-1));
	}
}
