// Stand-in for Unity Ads: counts the ads shown and ends each rewarded video with the result that
// nextResult holds, which the host or a test may set.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished, Skipped, Failed }
	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement
	{
		public static int shown;
		public static ShowResult nextResult = ShowResult.Finished;
		public static void Show() => shown++;
		public static void Show(string placementId, ShowOptions options) => options.resultCallback(nextResult);
	}
}
