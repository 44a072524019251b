// Stands in for the engine's social platform: showing the leaderboard prints it.
using System;

namespace UnityEngine
{
	public static class Social
	{
		public static void ShowLeaderboardUI () { Console.WriteLine ("Social ShowLeaderboardUI"); }
	}
}
