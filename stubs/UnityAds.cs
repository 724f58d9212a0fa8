// Stand-in for Unity Ads (UnityEngine.Advertisements), not the ad service: no ad is shown, and every
// ad is reported to its callback as watched to the end.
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
		public static void Show(string placementId, ShowOptions showOptions)
		{
			showOptions.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
