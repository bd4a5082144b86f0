// Stand-in for GoogleMobileAds.Api.BannerView (Google Mobile Ads SDK), written from the project's call sites.
// It lives here, beside AdPosition, because the stubs assembly cannot see types defined in src.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// A banner that only logs when it appears or goes; no network is touched. LoadAd loads it at
	/// once and shows it, as the SDK does with a loaded banner.
	/// </summary>
	public class BannerView
	{
		private readonly string adUnitId;
		private readonly AdSize adSize;
		private readonly AdPosition position;
		private bool visible;
		private bool destroyed;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.adSize = adSize;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Show();
		}

		public void Show()
		{
			SetVisible(true);
		}

		public void Hide()
		{
			SetVisible(false);
		}

		public void Destroy()
		{
			SetVisible(false);
			destroyed = true;
		}

		private void SetVisible(bool pVisible)
		{
			if (destroyed || visible == pVisible)
			{
				return;
			}

			visible = pVisible;
			Debug.Log("[GoogleMobileAds] Banner " + adUnitId + (pVisible ? " shown at " + position + ", " + adSize.Width + "x" + adSize.Height + " dp" : " hidden"));
		}
	}
}
