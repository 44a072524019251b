using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the example as a player would: its start, then typed commands; returns what the game printed.</summary>
public static class Play {

	static int port;
	static readonly string prefs = Path.GetTempFileName ();

	/// <summary>The game server stand-in, started once in this process; the game reaches it through GAME_SERVER.</summary>
	public static void Server (string version = "1.0.0") {
		if (port == 0) {
			port = GameServer.Start (0);
		}
		Environment.SetEnvironmentVariable ("GAME_SERVER", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable ("SERVER_VERSION", version);
	}

	/// <summary>A run on a new device: its PlayerPrefs file is deleted first.</summary>
	public static string Run (params string[] commands) {
		File.Delete (prefs);
		return Again (commands);
	}

	/// <summary>The game started again on the same device.</summary>
	public static string Again (params string[] commands) {
		Environment.SetEnvironmentVariable ("PLAYER_PREFS", prefs);
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			Program.Start ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString () + More (commands);
	}

	/// <summary>More commands in the same run.</summary>
	public static string More (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			foreach (string c in commands) {
				Assert.True (Program.Execute (c), c);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
