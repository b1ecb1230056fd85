// Stand-in for Unity Ads (UnityEngine.Advertisements; ads stand-in: always ready, a shown ad ends at once).
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		// Tests: the result of the next Show (then back to Finished).
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool IsReady(string placementId) => true;

		public static void Show(string placementId, ShowOptions showOptions) {
			ShowResult result = NextResult;
			NextResult = ShowResult.Finished;
			showOptions.resultCallback?.Invoke(result);
		}
	}
}
