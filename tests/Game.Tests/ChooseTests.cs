/*
 * Takes a freshly registered account to the hero creation scene, then checks the choice screen,
 * the saved choice, and what later starts see. NewMemberAtHeroCreation starts the server, signs up
 * and logs in through LoginTests' steps, and taps past the loader. It returns the account so that
 * a test can log in with it again.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChooseTests {

	// A new member's tap leads here through the loader.
	public static string NewMemberAtHeroCreation () {
		Play.Server ();
		string account = LoginTests.NewAccount ();
		Play.Run (LoginTests.SignUpAndLogIn (account));
		Play.More ("tap 0 0", "wait 0.2");
		// Scene 5 is where a member with no hero lands after the loader.
		Assert.Equal (5, Application.loadedLevel);
		return account;
	}

	[Fact]
	public void TappingAHeroBringsItForwardWithItsIntroduction () {
		NewMemberAtHeroCreation ();
		// A tap on the right picks the girl, who moves forward to z -1.1 while the boy stays back
		// at -0.1.
		Play.More ("tap 3 0", "wait 1");
		Assert.Equal (-1.1f, Host.Find ("ChooseCanvas/Girl").transform.position.z);
		Assert.Equal (-0.1f, Host.Find ("ChooseCanvas/Boy").transform.position.z);
		Assert.StartsWith ("新一代", Host.Find ("ChooseCanvas/Text").GetComponent<Text> ().text);
		Assert.True (Host.Find ("ChooseGroup/Fixed/Mask").GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (-17.7f, Host.Find ("ChooseGroup/BigPics/1").transform.position.x);
		Assert.Equal (-7f, Host.Find ("ChooseGroup/BigPics/0").transform.position.x);
		AudioManager audio = Host.Find ("AudioSource").GetComponent<AudioManager> ();
		// Picking plays clip 88 and nothing else.
		Assert.Equal (new[] { audio.AllClip [88] }, audio.SE.played);
	}

	[Fact]
	public void ConfirmSavesTheChoiceAndTheServerSendsTheMemberToTownNextTime () {
		string account = NewMemberAtHeroCreation ();
		// A tap on each side, so the last tap decides the choice; confirming saves hero 1 and
		// loads scene 3.
		Play.More ("tap -3 0", "tap 3 0", "click ChooseCanvas/Button", "wait 0.5");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, Base64.loadDecrypted ("CHARCHOOSE", 8, 7));
		Assert.Equal (1, Base64.loadChar ().charNo);
		Assert.True (DBIO.succeeded);
		// The tower's merchant has the catalogue before the member has ever been to town.
		Assert.Equal ("300", TownTests.Text ("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page0/M0/Buy/Price"));

		Play.Run (LoginTests.LogIn (account, "pw"));
		// With a hero saved, the same tap past the loader now leads to scene 1 instead of 5.
		Play.More ("wait 1", "tap 0 0", "wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
	}

	// The device keeps its PlayerPrefs: the next start fills in the account, and the town shows the
	// hero and crystals of the last run.
	[Fact]
	public void TheNextStartOnTheDeviceFindsTheAccountHeroAndCrystals () {
		string account = NewMemberAtHeroCreation ();
		// The run earns crystals in town and quits, so that the next start can be checked against
		// them.
		Play.More ("tap 3 0", "click ChooseCanvas/Button", "wait 0.5", "click UGUI/StopBtn_stage1", "wait 1",
			"click UGUI/AppleTree", "wait 0.5", "tap 0 -5", "wait 0.5", "quit");
		string crystals = TownTests.Text ("UGUI/Currencies/CrystalBar/Amount");
		Assert.NotEqual ("0", crystals);

		// Restarts the game on the same device, keeping its PlayerPrefs.
		Play.Again ("wait 0.5");
		Assert.Equal (account, Host.Find ("Canvas/LoginControl/Login/Account").GetComponent<InputField> ().text);
		Play.More ("type Canvas/LoginControl/Login/Password pw", "click Canvas/LoginControl/Login/Sign", "wait 1", "tap 0 0", "wait 1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal ("Alice", TownTests.Text ("UGUI/CharPage/Window/AttrTable/CharName"));
		Assert.Equal (crystals, TownTests.Text ("UGUI/Currencies/CrystalBar/Amount"));
	}
}
