/*
 * Starts the game from its first scene through Play.Run, which deletes the saved prefs, and checks
 * what the start scene prints and sets up. The language test reads the table Lng_xml holds after
 * the start. It then scans every .cs file under the src folder that Root finds for literal strings
 * passed to Lng_translation or DisplayMsg. The version test points GAME_SERVER at a port where no
 * answer comes. It restores the usual server in finally, because those environment variables
 * belong to the whole process.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartSceneTests {

	[Fact]
	public void PolicyLinkOpensTheAddress () {
		string output = Play.Run ("click Canvas/Policy");
		Assert.Contains ("OpenURL http://studio.example/policy.asp", output);
	}

	[Fact]
	public void SoundManagerIsMadeOnceAndPlaysItsClips () {
		string output = Play.Run ("wait 0.5");
		Assert.Single (Regex.Matches (output, "場上無音效管理者"));
		AudioManager manager = GameObject.Find ("AudioSource").GetComponent<AudioManager> ();
		manager.SEPlayOneShot (88);
		Assert.Equal ("Audio_88", manager.SE.played.Last ().name);
	}

	// Every string the scripts pass to Lng_translation is a row of the table's tw column, with the
	// other languages filled, as Lng_xml reads it in the start scene.
	[Fact]
	public void LanguageTableHoldsEveryTranslatedString () {
		Play.Run ();
		Lng_xml table = GameObject.Find ("LNG_Xml").GetComponent<Lng_xml> ();
		Assert.Equal (table.tw_arr.Length, table.en_arr.Length);
		Assert.Equal (table.tw_arr.Length, table.kr_arr.Length);
		string src = Path.Combine (Root (), "src");
		foreach (string file in Directory.GetFiles (src, "*.cs")) {
			// Only a first argument that is a plain quoted literal without inner quotes is
			// captured; the optional space allows both call styles.
			foreach (Match m in Regex.Matches (File.ReadAllText (file), "(?:Lng_translation|DisplayMsg) ?\\(\"([^\"]+)\"")) {
				int row = System.Array.IndexOf (table.tw_arr, m.Groups [1].Value);
				Assert.True (row >= 0, m.Groups [1].Value + " in " + Path.GetFileName (file));
				Assert.NotEmpty (table.en_arr [row]);
				Assert.NotEmpty (table.cn_arr [row]);
				Assert.NotEmpty (table.jp_arr [row]);
			}
		}
	}

	// Without the server's answer the version check gives way to the login.
	[Fact]
	public void AVersionCheckWithoutAnAnswerGivesWay () {
		System.Environment.SetEnvironmentVariable ("GAME_SERVER", "http://127.0.0.1:1");
		try {
			string output = Play.Run ("wait 0.5");
			Assert.Contains ("Version check failed", output);
			Assert.False (Host.Find ("Canvas/VersionCheck").activeSelf);
			Assert.True (Host.Find ("Canvas/LoginControl/Login").activeInHierarchy);
		} finally {
			Play.Server ();
		}
	}

	static string Root () {
		string dir = System.AppContext.BaseDirectory;
		// Walks up from the test binaries to the first folder that holds a src directory.
		while (!Directory.Exists (Path.Combine (dir, "src"))) {
			dir = Path.GetDirectoryName (dir);
		}
		return dir;
	}
}
