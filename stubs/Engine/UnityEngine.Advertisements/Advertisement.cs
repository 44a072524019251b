// Stands in for the engine's video ads: nothing is shown; the video counts as watched to the end
// unless a test picks another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>What the next video reports; set by tests.</summary>
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady (string placementId) { return true; }

		public static void Show (string placementId, ShowOptions showOptions)
		{
			Console.WriteLine ("Advertisement " + placementId + ": " + result);
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback (result);
		}
	}
}
