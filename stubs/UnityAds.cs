// Stand-in for Unity Ads: the rewarded video is ready once initialized, and always plays to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId) { initialized = true; }
		public static bool IsReady (string placementId) => initialized;

		public static void Show (string placementId, ShowOptions showOptions) {
			Console.WriteLine ("rewarded video ad shown");
			showOptions.resultCallback (ShowResult.Finished);
		}
	}
}
