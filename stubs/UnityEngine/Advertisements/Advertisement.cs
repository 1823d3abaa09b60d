// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is ready at once and, when shown, reports that it finished; nothing is displayed.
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
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
