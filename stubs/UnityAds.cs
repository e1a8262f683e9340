// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt here: it
// says on the console which zone's ad was shown and reports the viewer's outcome.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported = true;
		public static bool isInitialized;
		// the viewer's outcome: Finished, unless a test's own call sets Skipped or Failed
		public static ShowResult outcome = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode) { isInitialized = true; }
		public static bool IsReady (string zone) { return isInitialized; }

		public static void Show (string zone, ShowOptions options)
		{
			Debug.Log ("Unity Ads: " + zone + " ad shown");
			options.resultCallback (outcome);
		}
	}
}
