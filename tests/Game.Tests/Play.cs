using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Runs the example as a player would: its start, then typed commands; returns what the game printed.</summary>
public static class Play {

	public static string Run (params string[] commands) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		try {
			Program.Start ();
			foreach (string c in commands) {
				Assert.True (Program.Execute (c), c);
			}
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
