/*
 * Covers the app's way in: the version check against the server, the title tap that routes to hero
 * creation or the town, and the loader scene (4). The loader either opens the scene saved under
 * "SCENE" directly or first syncs the account with the server. Each test starts its own server and
 * run through Play, and it reads results from the loaded level, PlayerPrefs and Host.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class WayInTests {

	[Fact]
	public void UpToDateAppHidesTheVersionCheck () {
		Play.Server ("1.0.0");
		// The server reports the same version as the app, so the check panel is hidden.
		Assert.Contains ("same", Play.Run ("wait 0.5"));
		Assert.False (Host.Find ("Canvas/VersionCheck").activeSelf);
	}

	[Fact]
	public void OlderAppIsSentToTheStore () {
		Play.Server ("1.0.1");
		string output = Play.Run ("wait 2");
		Assert.Equal ("Please update to the latest version", Host.Find ("Canvas/VersionCheck/Text").GetComponent<UnityEngine.UI.Text> ().text);
		// The store link is not opened within the first two seconds, but it has opened by 2.6 s,
		// and a tap opens it as well.
		Assert.DoesNotContain ("OpenURL", output);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=", Play.More ("wait 0.6"));
		Assert.Contains ("OpenURL", Play.More ("tap 0 0"));
	}

	[Fact]
	public void TapSendsANewMemberToHeroCreationAndOthersToTown () {
		Play.Server ();
		string account = LoginTests.NewAccount ();
		Play.Run (LoginTests.SignUpAndLogIn (account));
		Play.More ("tap 0 0", "wait 0.2");
		Assert.Equal (5, Application.loadedLevel);
		// The first visit routes to scene 5 and leaves NONFIRSTPLAY at 0; once a login is
		// recorded, the next login routes to scene 1 and sets it to 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("NONFIRSTPLAY"));
		Host.Find ("AudioSource").GetComponent<AudioManager> ().StartCoroutine (DBIO.dbLoginTimes (1));
		Play.More ("wait 0.1");

		Play.Run (LoginTests.LogIn (account, "pw"));
		Play.More ("wait 1", "tap 0 0", "wait 0.2");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("NONFIRSTPLAY"));
	}

	[Fact]
	public void LoaderWithoutSyncLoadsTheSavedScene () {
		Play.Run ();
		PlayerPrefs.SetInt ("SCENE", 1);
		Application.LoadLevel (4);
		Play.More ("wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
		// With no sync the loader opens the saved scene at once, and afterwards DONTSAVE reads
		// back as 11.
		Assert.Equal (11, Base64.loadDecrypted ("DONTSAVE", 38, 18));
	}

	[Fact]
	public void LoaderSyncsTheAccountBeforeLoading () {
		Play.Server ();
		Play.Run (LoginTests.SignUpAndLogIn (LoginTests.NewAccount ()));
		Base64.StashInWeapon (new Vector3 (4, 30, 55));
		Base64.saveEncrypted ("DONTSAVE", 1, 38, 18);
		PlayerPrefs.SetInt ("SCENE", 3);
		Application.LoadLevel (4);
		Play.More ("wait 0.2");
		Assert.Equal (3, Application.loadedLevel);
		Assert.True (DBIO.succeeded);
		// The local stash is deleted before fetching, so the weapon can only come from what the
		// sync sent to the server; it returns with a fourth component of 0.
		PlayerPrefs.DeleteKey ("STASHINWEAPON");
		Host.Find ("AudioSource").GetComponent<AudioManager> ().StartCoroutine (DBIO.getOWepViaDb ());
		Play.More ("wait 0.1");
		Assert.Equal (new[] { new Vector4 (4, 30, 55, 0) }, Base64.GetWeapon ());
	}

	// A member the server doesn't know: the loader stays, shows a tip and the popout, and quits on
	// a tap after 3 s, or by itself after 10 s.
	[Fact]
	public void FailedSyncShowsThePopoutAndQuits () {
		Play.Server ();
		for (int run = 0; run < 2; run++) {
			Play.Run ();
			// UID "999" is unknown to the server, which forces the sync to fail.
			Base64.saveEncrypted ("UID", "999", 8, 4);
			Base64.saveEncrypted ("DONTSAVE", 1, 38, 18);
			PlayerPrefs.SetInt ("SCENE", 1);
			Application.LoadLevel (4);
			// A tap one second in is ignored: the loader stays and the app has not ended.
			Play.More ("wait 1", "tap 0 0");
			Assert.Equal (4, Application.loadedLevel);
			Assert.True (DBIO.errorDetected);
			Assert.True (Host.Find ("Canvas/Mask").GetComponent<UnityEngine.UI.Image> ().enabled);
			Assert.False (Host.ended);
			Tutorial tutorial = Host.Find ("Tutorial").GetComponent<Tutorial> ();
			Assert.Single (tutorial.sprites, s => s.activeSelf);
			string tips = File.ReadAllText (Path.Combine (System.AppContext.BaseDirectory, "Data", "Tutorial_xmldata.xml"));
			// The tip shown must be one of the "en" attributes in the tutorial XML.
			Assert.Contains (tutorial.TM.text, XDocument.Parse (tips).Root.Elements ().Select (e => (string)e.Attribute ("en")));
			// The first run quits on a tap at about 3.5 s, and the second quits by itself once
			// about 10.5 s have passed.
			Play.More (run == 0 ? new[] { "wait 2.5", "tap 0 0", "wait 0.1" } : new[] { "wait 9.5" });
			Assert.True (Host.ended);
		}
	}
}
