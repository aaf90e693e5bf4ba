// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service: ready once initialized; a shown video reports Finished unless a test sets another result.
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
		static bool initialized;

		/// <summary>
		/// What the next shown video reports; only a test sets another.
		/// </summary>
		public static ShowResult result = ShowResult.Finished;

		public static bool isSupported { get { return true; } }

		public static void Initialize (string gameId)
		{
			initialized = true;
		}

		public static bool IsReady ()
		{
			return initialized;
		}

		public static void Show (string placementId, ShowOptions options)
		{
			Engine.Say ("ad shown " + placementId);
			options.resultCallback?.Invoke (result);
		}

		internal static void Reset ()
		{
			initialized = false;
			result = ShowResult.Finished;
		}
	}
}
