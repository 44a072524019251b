/*
 * End-to-end tests of the bar's slot machine. Each test brings a member from the town into level 2
 * through Bar, or on to the machine through Machine, then drives clicks and waits with Play.More
 * and checks the game's fields, the text Play.More returns, the stored balance and the server's
 * record. GM and UI look up the object named Main Camera on every call, so they always reach the
 * scripts of the level now loaded. Outcomes are steered before a pull by setting GaruanteeMode,
 * WeaponMode and OppNum on the GameManager.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BarTests {

	/// <summary>
	/// Find ignores the trailing '/', so this prefix alone also names the BetBtn panel whose
	/// visibility the tests check.
	/// </summary>
	const string Bets = "Canvas/BetBtn/";

	static GameManager GM () {
		return Host.Find ("Main Camera").GetComponent<GameManager> ();
	}

	static SlotsUI UI () {
		return Host.Find ("Main Camera").GetComponent<SlotsUI> ();
	}

	// A member with this much gold goes from the town into the bar.
	static void Bar (int gold) {
		TownTests.Town (() => Base64.initCurrency (gold, 0));
		Play.More ("click UGUI/Buttons/Bar", "wait 1", "click UGUI/LoadLevelPopout/ConfirmWindow/Confirm", "wait 1");
		Assert.Equal (2, Application.loadedLevel);
	}

	// Past the balloon and the notice board, to the machine.
	static void Machine (int gold) {
		Bar (gold);
		Play.More ("click Canvas/Balloon", "wait 1.5", "click Canvas/Bulletins/Go", "wait 1.5");
	}

	/// <summary>
	/// Builds a signed MemberInfo request: the epoch is the server's own timestamp, and the sign is
	/// the MD5 of the app key, the uid and that epoch, the same string the server hashes to check
	/// it. The regex takes the digits after "Gold": in the JSON reply.
	/// </summary>
	static int ServerGold () {
		WWW time = new WWW ("http://games.example/timestamp/");
		string uid = Base64.DecryptedToString ("UID", 8, 4);
		WWW info = new WWW ("http://games.example/api/entolh/?MemberInfo-entolh-" + uid + "-" + time.text + "-" + Base64.Md5Sum (Base64.AppID + uid + time.text) + ".html");
		return int.Parse (Regex.Match (info.text, "\"Gold\":(\\d+)").Groups [1].Value);
	}

	static bool Interactable (string path) {
		return Host.Find (path).GetComponent<Button> ().interactable;
	}

	[Fact]
	public void TheBalloonGivesWayToTheBoardAndTheBoardToTheMachine () {
		Bar (5000);
		Assert.False (Host.Find (Bets).activeSelf);
		Assert.False (Interactable ("Canvas/Bulletins/Go"));
		Play.More ("click Canvas/Balloon", "wait 1.5");
		Assert.True (Interactable ("Canvas/Bulletins/Go"));
		Assert.True (Host.Find ("Canvas/Bulletins/Text").GetComponent<Text> ().color.a > 0.5f);
		Play.More ("click Canvas/Bulletins/Go", "wait 1.5");
		Assert.False (Host.Find ("Canvas/Bulletins").activeSelf);
		Assert.True (Host.Find (Bets).activeSelf);
		Assert.True (Interactable (Bets + "Bet1") && Interactable (Bets + "Pull"));
		Assert.True (Host.Find ("Canvas/SlotsBlocker").activeSelf);
		Assert.False (Host.Find ("Canvas/Balloon").GetComponent<GoPlaySlots> ().enabled);
	}

	// The chosen button and its stake are lit, the others dark.
	[Fact]
	public void EachBetIsHighlighted () {
		Machine (5000);
		for (int i = 0; i < 3; i++) {
			Play.More ("click " + Bets + "Bet" + (i + 1));
			for (int j = 0; j < 3; j++) {
				Assert.Equal (UI ().BtnS [i == j ? 0 : 1], UI ().BtnObj [j].GetComponent<Image> ().overrideSprite);
				Sprite[] digits = i == j ? GM ().MoneyLightImg : GM ().MoneyImg;
				// Display[0] is the leading digit: at 5000 gold the stakes are 10, 50 and 100,
				// whose leading digits are 1, 5 and 1, hence index 5 only for the middle button.
				Assert.Equal (digits [j == 1 ? 5 : 1], UI ().Btn [j].GetComponent<MoneyImageControl> ().Display [0].overrideSprite);
			}
		}
	}

	// Each pull takes the stake and pays what the analytics event prints; the device and the
	// server keep the same balance.
	[Fact]
	public void PullingUntilAWinAndAMissSavesTheGoldThePrintsTell () {
		Machine (5000);
		// Ends on Bet3, so every pull stakes 100 at this balance.
		Play.More ("click " + Bets + "Bet1", "click " + Bets + "Bet2", "click " + Bets + "Bet3");
		int gold = 5000;
		bool won = false, missed = false;
		for (int pull = 0; pull < 60 && !(won && missed); pull++) {
			int stake = GM ().Bet3;
			string output = Play.More ("click " + Bets + "Pull", "wait 3");
			// The stake is taken whether or not a SlotMachine line follows; only a matched line
			// adds its WinGold back.
			gold -= stake;
			Match paid = Regex.Match (output, "Analytics SlotMachine \\{GamblingOdd: (\\d+), Bet: (\\d+), WinGold: (\\d+)\\}");
			if (paid.Success) {
				Assert.Equal (stake, int.Parse (paid.Groups [2].Value));
				gold += int.Parse (paid.Groups [3].Value);
				won |= paid.Groups [1].Value != "0";
				missed |= output.Contains ("沒中");
			}
		}
		// Fails when 60 pulls gave no win or no miss.
		Assert.True (won && missed);
		Assert.Equal (gold, Base64.consumeGold (-1));
		// The label is compared in "n0" form, with group separators, e.g. 4,900 in an English
		// culture.
		Assert.Equal (gold.ToString ("n0"), TownTests.Text ("Canvas/Top_UI/Top_Gold/Amount"));
		Assert.Equal (gold, ServerGold ());
	}

	// GaruanteeMode rolls 705..999; with the bands above band k closed, every roll lands in k.
	[Fact]
	public void EachBandPaysItsMultipleAndShowsItsSymbol () {
		Machine (5000);
		Assert.Equal (new[] { 875, 800, 750, 725, 715, 710, 705 }, GM ().OppNum);
		int[] odds = { 2, 3, 4, 5, 10, 20, 20 }, symbols = { 6, 5, 4, 3, 0, 1, 2 };
		GM ().GaruanteeMode = true;
		int gold = 5000;
		for (int k = 0; k < 7; k++) {
			for (int i = 0; i < 7; i++) {
				// No roll reaches 1000, so bands before k never pay, and every roll from 705 meets
				// band k. For k = 2: thresholds {1000, 1000, 705, ...}, every roll lands in the
				// third band and pays odds[2] = 4, so WinGold is 40 at the stake of 10.
				GM ().OppNum [i] = i < k ? 1000 : 705;
			}
			Assert.Contains ("WinGold: " + 10 * odds [k], Play.More ("click " + Bets + "Pull", "wait 2.6"));
			// Bands 5 and 6 both pay 20 and differ only in the symbol shown.
			gold += 10 * odds [k] - 10;
			Assert.Equal (gold, Base64.consumeGold (-1));
			Assert.Equal (GM ().BounesImg [symbols [k]], GM ().bounes2.GetComponent<SpriteRenderer> ().sprite);
			// Each win leaves ten coins of the pool showing.
			Assert.Equal (10, Host.Find ("Gold_Pool").GetComponent<GoldPoolControl> ().GoldPool.Count (g => g.activeSelf));
			Play.More ("wait 2");
		}
	}

	// WeaponMode wins a weapon at any stake: stashed, synced, no gold paid. Both modes miss.
	[Fact]
	public void WeaponModeWinsAWeaponAndBothModesMiss () {
		Machine (5000);
		GM ().WeaponMode = true;
		string output = Play.More ("click " + Bets + "Bet3", "click " + Bets + "Pull", "wait 2.6");
		Vector4 weapon = Base64.GetWeapon ().Single ();
		Assert.Contains ("Analytics WeaponAcquire {Source: 1, WeaponNo: " + weapon.x, output);
		Assert.DoesNotContain ("SlotMachine", output);
		Assert.Equal (new Vector4 (weapon.x, 0, 1, 0), weapon);
		Assert.Equal (GM ().Lng_Control.Lng_translation (Host.Find ("Deliverer").GetComponent<Deliverer> ().WC [(int)weapon.x].wepName), TownTests.Text ("Canvas/Weapon_Pop/Name"));
		Assert.True (Host.Find ("Gold_Pool").GetComponent<GoldPoolControl> ().WeaponObj.activeSelf);
		// 5000 less the 100 stake of Bet3, with no gold paid for the weapon.
		Assert.Equal (4900, Base64.consumeGold (-1));
		// With the local stash key gone, the weapon is read back from DBIO.getOWepViaDb, so it
		// must already have reached the server.
		PlayerPrefs.DeleteKey ("STASHINWEAPON");
		TownTests.Upload (DBIO.getOWepViaDb ());
		Assert.Equal (weapon, Base64.GetWeapon ().Single ());

		GM ().GaruanteeMode = true;
		Assert.Contains ("Analytics SlotMachine {GamblingOdd: 0, Bet: 100, WinGold: 0}", Play.More ("wait 1", "click " + Bets + "Pull", "wait 3"));
		Assert.Equal (4800, Base64.consumeGold (-1));
		// Indexes into BounesImg of the three shown symbols: a miss shows three different ones,
		// all from 3 to 6.
		int[] shown = new[] { GM ().bounes1, GM ().bounes2, GM ().bounes3 }.Select (b => System.Array.IndexOf (GM ().BounesImg, b.GetComponent<SpriteRenderer> ().sprite)).ToArray ();
		Assert.Equal (3, shown.Distinct ().Count ());
		Assert.All (shown, s => Assert.InRange (s, 3, 6));
	}

	// A stake above the balance takes nothing, shows the prompt and drops back to the first bet.
	[Fact]
	public void AStakeAboveTheBalanceIsRefused () {
		// At 60 gold the stakes are 10, 50 and 100, so Bet3 asks for more than the balance.
		Machine (60);
		string output = Play.More ("click " + Bets + "Bet3", "click " + Bets + "Pull", "wait 1");
		Assert.DoesNotContain ("拉霸", output);
		Assert.Equal ("Not enough gold", TownTests.Text ("Canvas/Message/Text"));
		Assert.Equal (60, Base64.consumeGold (-1));
		Assert.Equal (60, GM ().coin);
		Assert.True (GM ().BetBool1 && !GM ().BetBool3);
		Assert.False ((bool)GM ().HandleAnim.parameters ["Start"]);
	}

	// Under 100 after a pull: the ad offer, and the choice drops back to the first bet.
	[Fact]
	public void ALowBalanceAfterAPullBringsUpTheAdOffer () {
		Machine (100);
		GM ().WeaponMode = GM ().GaruanteeMode = true;
		// With both modes set the pull misses, so 100 less the stake of 50 leaves 50, under the
		// 100 that brings up the offer.
		Play.More ("click " + Bets + "Bet2", "click " + Bets + "Pull", "wait 2.6");
		Assert.Equal ("Running low on gold: watch an ad for more", TownTests.Text ("Canvas/Message/Text"));
		Assert.True (Host.Find ("Canvas/Message").activeSelf);
		Assert.True (GM ().BetBool1 && !GM ().BetBool2);
		Assert.Equal (50, Base64.consumeGold (-1));
	}

	[Fact]
	public void EveryThirtyPullsShowTheLeaderboard () {
		// At 100000 gold the stakes are 100, 1000 and 10000, and every pull misses, so 30 pulls of
		// 100 cost 3000 and the balance stays in that tier.
		Machine (100000);
		GM ().WeaponMode = GM ().GaruanteeMode = true;
		string output = "";
		for (int pull = 1; pull <= 30; pull++) {
			output = Play.More ("click " + Bets + "Pull", "wait 0.6");
			Assert.Equal (pull == 30, output.Contains ("Social ShowLeaderboardUI"));
		}
	}

	// Above 1,000,000: 1000/10000/100000; above 10,000: 100/1000/10000; else 10/50/100.
	[Fact]
	public void TheStakesFollowTheGoldTier () {
		Bar (5000);
		// Each row is a balance and the three stakes it must give; 10000 and 1000000 test that a
		// tier starts only above its bound.
		int[][] tiers = { new[] { 0, 10, 50, 100 }, new[] { 10000, 10, 50, 100 }, new[] { 10001, 100, 1000, 10000 },
			new[] { 1000000, 100, 1000, 10000 }, new[] { 1000001, 1000, 10000, 100000 } };
		foreach (int[] tier in tiers) {
			GM ().coin = tier [0];
			GM ().setBetMoney ();
			Assert.Equal (tier.Skip (1), new[] { GM ().Bet1, GM ().Bet2, GM ().Bet3 });
		}
		// After the last row Bet1 is 1000, and its second display slot must take the first
		// LightKMB sprite.
		Assert.Equal (GM ().LightKMB [0], UI ().Btn [0].GetComponent<MoneyImageControl> ().Display [1].overrideSprite);
	}
}
