// Stand-in for the ad service's client (UnityEngine.Advertisements): no ads are fetched or shown.
// After Initialize every placement is ready; Show only marks an ad as showing, and the host closes
// it with Close, which hands the result to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public enum PlacementState { Ready, NotAvailable }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		static ShowOptions showing;

		public static bool isShowing => showing != null;

		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady(string placementId)
		{
			return initialized;
		}

		public static PlacementState GetPlacementState()
		{
			return initialized ? PlacementState.Ready : PlacementState.NotAvailable;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			showing = options;
			Engine.Heard.Add("ad: " + placementId + " is showing");
		}

		/// <summary>Closes the showing ad with that result; false when none is showing.</summary>
		public static bool Close(ShowResult result)
		{
			ShowOptions closed = showing;
			showing = null;
			closed?.resultCallback?.Invoke(result);
			return closed != null;
		}
	}
}
