using System;
using System.Collections;
using GoogleMobileAds.Api;
using SolvoTix;

namespace CraftingDead
{
	/// <summary>
	/// The banner and the interstitial through Google Mobile Ads. An interstitial is used once: it
	/// is loaded again as soon as it closes.
	/// </summary>
	public class AdMob
	{
		private const string C_BANNER_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
		private const string C_INTERSTITIAL_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

		private BannerView banner;
		private InterstitialAd interstitial;

		/// <summary>
		/// True from ShowAd until the interstitial closes.
		/// </summary>
		private bool shown;

		/// <summary>
		/// True when an interstitial is loaded and can be shown.
		/// </summary>
		public bool isLoaded
		{
			get { return interstitial != null && interstitial.IsLoaded(); }
		}

		/// <summary>
		/// Creates and loads a new interstitial, releasing the previous one.
		/// </summary>
		public void CreateInterstitialAd()
		{
			if (interstitial != null)
			{
				interstitial.Destroy();
			}

			interstitial = new InterstitialAd(C_INTERSTITIAL_UNIT_ID);
			interstitial.OnAdOpening += OnInterstitialOpening;
			interstitial.OnAdClosed += OnInterstitialClosed;
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}

		/// <summary>
		/// Shows the banner, creating and loading it on the first call. Later calls show the same
		/// banner again, so the size and position of the first call stay.
		/// </summary>
		public void ShowBanner(AdPosition pPosition, AdSize pSize)
		{
			if (banner == null)
			{
				banner = new BannerView(C_BANNER_UNIT_ID, pSize, pPosition);
				banner.LoadAd(new AdRequest.Builder().Build());
			}
			else
			{
				banner.Show();
			}
		}

		public void HideBanner()
		{
			if (banner != null)
			{
				banner.Hide();
			}
		}

		/// <summary>
		/// Releases the banner; the next ShowBanner creates a new one.
		/// </summary>
		public void DestroyBanner()
		{
			if (banner != null)
			{
				banner.Destroy();
				banner = null;
			}
		}

		/// <summary>
		/// Shows the loaded interstitial; does nothing when none is loaded.
		/// </summary>
		public void ShowAd()
		{
			if (!isLoaded)
			{
				return;
			}

			shown = true;
			interstitial.Show();
		}

		/// <summary>
		/// Step it once a frame until it ends: it ends when the interstitial has closed.
		/// </summary>
		public IEnumerator WaitForClose()
		{
			while (shown)
			{
				yield return null;
			}
		}

		private void OnInterstitialOpening(object pSender, EventArgs pArgs)
		{
			// The ad controller hides the commercial break screen once WaitForClose ends.
			CSingleton<CCraftingDead>.Instance.adController.OnAdShown();
		}

		private void OnInterstitialClosed(object pSender, EventArgs pArgs)
		{
			shown = false;
			CreateInterstitialAd();
		}
	}
}
