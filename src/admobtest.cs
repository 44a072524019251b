using UnityEngine;

/// <summary>
/// On "Canvas" of the bar: the leaderboard the slot machine brings up every 30 pulls.
/// </summary>
public class admobtest : MonoBehaviour {

	public void showLeaderBoard () {
		Social.ShowLeaderboardUI ();
	}
}
