// Stand-in for Unity Ads: an ad is always ready, and showing one reports it watched to the end.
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
		public static bool IsReady() => true;

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Ad shown");
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}
