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
		Assert.Equal (5, Application.loadedLevel);
		return account;
	}

	[Fact]
	public void TappingAHeroBringsItForwardWithItsIntroduction () {
		NewMemberAtHeroCreation ();
		Play.More ("tap 3 0", "wait 1");
		Assert.Equal (-1.1f, Host.Find ("ChooseCanvas/Girl").transform.position.z);
		Assert.Equal (-0.1f, Host.Find ("ChooseCanvas/Boy").transform.position.z);
		Assert.StartsWith ("新一代", Host.Find ("ChooseCanvas/Text").GetComponent<Text> ().text);
		Assert.True (Host.Find ("ChooseGroup/Fixed/Mask").GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (-17.7f, Host.Find ("ChooseGroup/BigPics/1").transform.position.x);
		Assert.Equal (-7f, Host.Find ("ChooseGroup/BigPics/0").transform.position.x);
		AudioManager audio = Host.Find ("AudioSource").GetComponent<AudioManager> ();
		Assert.Equal (new[] { audio.AllClip [88] }, audio.SE.played);
	}

	[Fact]
	public void ConfirmSavesTheChoiceAndTheServerSendsTheMemberToTownNextTime () {
		string account = NewMemberAtHeroCreation ();
		Play.More ("tap -3 0", "tap 3 0", "click ChooseCanvas/Button", "wait 0.5");
		Assert.Equal (3, Application.loadedLevel);
		Assert.Equal (1, Base64.loadDecrypted ("CHARCHOOSE", 8, 7));
		Assert.Equal (1, Base64.loadChar ().charNo);
		Assert.True (DBIO.succeeded);
		// The tower's merchant has the catalogue before the member has ever been to town.
		Assert.Equal ("300", TownTests.Text ("UGUI/ShopPage/Window/MerchandizeMask/Merchandize/Page0/M0/Buy/Price"));

		Play.Run (LoginTests.LogIn (account, "pw"));
		Play.More ("wait 1", "tap 0 0", "wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
	}
}
