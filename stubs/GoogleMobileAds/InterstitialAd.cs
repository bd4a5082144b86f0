// Stand-in for GoogleMobileAds.Api.InterstitialAd (Google Mobile Ads SDK), written from the project's call sites.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A one-shot interstitial; no network is touched. LoadAd makes it ready at once. Show raises
	/// OnAdOpening on a later frame and OnAdClosed on the frame after that; after that it must be
	/// loaded again.
	/// </summary>
	public class InterstitialAd
	{
		private readonly string adUnitId;
		private bool loaded;
		private bool destroyed;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request)
		{
			if (!destroyed)
			{
				loaded = true;
				Debug.Log("[GoogleMobileAds] Interstitial " + adUnitId + " loaded");
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("[GoogleMobileAds] Interstitial " + adUnitId + " is not loaded; nothing shown");
				return;
			}

			loaded = false;
			Debug.Log("[GoogleMobileAds] Interstitial " + adUnitId + " shown");
			AfterFrames(1, () => Raise(OnAdOpening));
			AfterFrames(2, () => Raise(OnAdClosed));
		}

		/// <summary>Releases the ad; events still pending are dropped.</summary>
		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}

		private void Raise(EventHandler<EventArgs> pHandler)
		{
			if (!destroyed && pHandler != null)
			{
				pHandler(this, EventArgs.Empty);
			}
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
