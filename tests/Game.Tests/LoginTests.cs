/*
 * Drives the login canvas through scripted typing and clicks against a server started by
 * Play.Server. The tests cover registration, the refusal messages, quick registration and password
 * change. NewAccount and the two step-list builders are shared with other test classes. Each test
 * registers a new account, so accounts left on the server by earlier runs do not get in the way.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests {

	public static string NewAccount () {
		// "p" plus the first 10 hex digits of a new GUID: an 11-character name that is different
		// on each call.
		return "p" + Guid.NewGuid ().ToString ("N").Substring (0, 10);
	}

	/// <summary>Registers the account on its page, goes back, and logs in with the account the page fills in.</summary>
	public static string[] SignUpAndLogIn (string account) {
		// The login account is never typed: the steps rely on the page filling it in after
		// registration, which the register-then-login test checks.
		return new string[] {
			"click Canvas/LoginControl/Login/ToRegister", "wait 0.5",
			"type Canvas/LoginControl/Register/Account " + account, "type Canvas/LoginControl/Register/Password pw",
			"toggle Canvas/LoginControl/Register/Agree", "click Canvas/LoginControl/Register/Register", "wait 0.1",
			"click Canvas/LoginControl/Register/Back", "wait 0.5",
			"type Canvas/LoginControl/Login/Password pw", "click Canvas/LoginControl/Login/Sign", "wait 1"
		};
	}

	/// <summary>
	/// Types both fields before signing in; an empty password is refused with its own message.
	/// </summary>
	public static string[] LogIn (string account, string password) {
		return new string[] {
			"type Canvas/LoginControl/Login/Account " + account, "type Canvas/LoginControl/Login/Password " + password,
			"click Canvas/LoginControl/Login/Sign", "wait 0.1"
		};
	}

	static string Message () {
		return Host.Find ("Canvas/LoginMessage/Text").GetComponent<Text> ().text;
	}

	static string Field (string path) {
		return Host.Find ("Canvas/LoginControl/" + path).GetComponent<InputField> ().text;
	}

	[Fact]
	public void RegisterThenLogInSavesTheMemberAndHidesTheLogin () {
		Play.Server ();
		string account = NewAccount ();
		Play.Run (SignUpAndLogIn (account));
		Assert.Equal ("Logged in", Message ());
		Assert.Equal (account, Field ("Login/Account"));
		Assert.False (Host.Find ("Canvas/LoginControl").activeSelf);
		Assert.True (Host.Find ("Canvas/LoginControl").GetComponent<LoginControl> ().IsLogin);
		// A successful login saves a UID starting with "100".
		Assert.StartsWith ("100", Base64.DecryptedToString ("UID", 8, 4));
	}

	[Fact]
	public void RefusalsShowTheirMessageAndStayOnThePage () {
		Play.Server ();
		string account = NewAccount ();
		// The agree toggle is left off, so the first registration is refused.
		Play.Run ("click Canvas/LoginControl/Login/ToRegister", "wait 0.5",
			"type Canvas/LoginControl/Register/Account " + account, "type Canvas/LoginControl/Register/Password pw",
			"click Canvas/LoginControl/Register/Register");
		Assert.Equal ("Please agree to the privacy policy", Message ());
		Play.More ("toggle Canvas/LoginControl/Register/Agree", "click Canvas/LoginControl/Register/Register", "wait 0.1");
		Assert.Equal ("Registered", Message ());
		// Registering the same account again is refused as taken.
		Play.More ("click Canvas/LoginControl/Register/Register", "wait 0.1");
		Assert.Equal ("This account is taken", Message ());
		Play.More ("click Canvas/LoginControl/Register/Back", "wait 0.5");
		Play.More (LogIn (account, "wrong"));
		Assert.Equal ("Wrong password", Message ());
		Play.More (LogIn (NewAccount (), "pw"));
		Assert.Equal ("No such account", Message ());
		Play.More (LogIn (account, ""));
		Assert.Equal ("Enter your account and password", Message ());
		Assert.True (Host.Find ("Canvas/LoginControl").activeSelf);
		// After any number of refusals no UID is saved.
		Assert.Equal ("", Base64.DecryptedToString ("UID", 8, 4));
	}

	[Fact]
	public void QuickRegisterGivesAPasswordToLogInWith () {
		Play.Server ();
		string account = NewAccount ();
		Play.Run ("click Canvas/LoginControl/Login/ToQuick", "wait 0.5");
		string given = Field ("Quick/GivenPassword");
		// Quick registration offers an eight-digit password in a field the member cannot edit.
		Assert.Matches ("^[0-9]{8}$", given);
		Assert.False (Host.Find ("Canvas/LoginControl/Quick/GivenPassword").GetComponent<InputField> ().interactable);
		Play.More ("type Canvas/LoginControl/Quick/Account " + account, "toggle Canvas/LoginControl/Quick/Agree",
			"click Canvas/LoginControl/Quick/Register", "wait 0.1", "click Canvas/LoginControl/Quick/Back", "wait 0.5");
		Play.More (LogIn (account, given));
		Assert.Equal ("Logged in", Message ());
	}

	[Fact]
	public void ChangedPasswordReplacesTheOldOne () {
		Play.Server ();
		string account = NewAccount ();
		Play.Run ("click Canvas/LoginControl/Login/ToRegister", "wait 0.5",
			"type Canvas/LoginControl/Register/Account " + account, "type Canvas/LoginControl/Register/Password old",
			"toggle Canvas/LoginControl/Register/Agree", "click Canvas/LoginControl/Register/Register", "wait 0.1",
			"click Canvas/LoginControl/Register/Back", "wait 0.5", "click Canvas/LoginControl/Login/ToChange", "wait 0.5",
			"type Canvas/LoginControl/Change/Account " + account, "type Canvas/LoginControl/Change/OldPassword old",
			"type Canvas/LoginControl/Change/NewPassword new", "click Canvas/LoginControl/Change/Change", "wait 0.1");
		Assert.Equal ("Password changed", Message ());
		Play.More ("click Canvas/LoginControl/Change/Back", "wait 0.5");
		// After the change the old password no longer works, and the new one does.
		Play.More (LogIn (account, "old"));
		Assert.Equal ("Wrong password", Message ());
		Play.More (LogIn (account, "new"));
		Assert.Equal ("Logged in", Message ());
	}
}
