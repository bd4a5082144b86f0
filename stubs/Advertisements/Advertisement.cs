// Stand-in for UnityEngine.Advertisements.Advertisement (Unity Ads SDK), written from the project's call sites.
using System;

namespace UnityEngine.Advertisements
{
	/// <summary>
	/// No network is touched: after Initialize an ad is ready at once. Show sets isShowing, and the
	/// ad closes (isShowing false) on a later frame.
	/// </summary>
	public static class Advertisement
	{
		public static bool isSupported
		{
			get { return true; }
		}

		public static bool isInitialized { get; private set; }

		public static bool isShowing { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("[UnityAds] Initialize " + appId + (testMode ? " (test mode)" : string.Empty));
		}

		public static bool IsReady()
		{
			return isInitialized && !isShowing;
		}

		public static void Show()
		{
			if (!IsReady())
			{
				Debug.Log("[UnityAds] Show called while not ready; nothing shown");
				return;
			}

			isShowing = true;
			Debug.Log("[UnityAds] Ad shown");
			AfterFrames(2, () =>
			{
				isShowing = false;
				Debug.Log("[UnityAds] Ad closed");
			});
		}

		/// <summary>
		/// Runs pAction in an Engine.Tick at least pFrames frames from now (one Tick more is counted,
		/// since this frame's Tick may still be to come).
		/// </summary>
		private static void AfterFrames(int pFrames, Action pAction)
		{
			int left = pFrames + 1;
			Action tick = null;
			tick = () =>
			{
				if (--left > 0)
				{
					return;
				}
				Engine.Tick -= tick;
				pAction();
			};
			Engine.Tick += tick;
		}
	}
}
