using System;
using System.Collections;

namespace CraftingDead
{
	/// <summary>
	/// Rewarded video ("V4VC") through AdColony. onCloseAction runs when a video that earned its
	/// reward closes.
	/// </summary>
	public class AdColonyAds
	{
		private const string C_APP_VERSION = "1.0";
		private const string C_APP_ID = "YOUR_ADCOLONY_APP_ID";
		private const string C_V4VC_ZONE_ID = "YOUR_ADCOLONY_V4VC_ZONE_ID";

		/// <summary>
		/// True from ShowV4VC until the video closes.
		/// </summary>
		private bool showing;

		/// <summary>
		/// Set by the reward result of the video being shown.
		/// </summary>
		private bool rewarded;

		public AdColonyAds()
		{
			AdColony.Configure(C_APP_VERSION, C_APP_ID, C_V4VC_ZONE_ID);
			AdColony.OnV4VCResult += OnV4VCResult;
			AdColony.OnVideoFinished += OnVideoFinished;
		}

		/// <summary>
		/// True when a rewarded video can be shown.
		/// </summary>
		public bool isV4vcAvailable
		{
			get { return AdColony.IsV4VCAvailable(C_V4VC_ZONE_ID); }
		}

		/// <summary>
		/// Invoked when a rewarded video closes after earning its reward.
		/// </summary>
		public Action onCloseAction
		{
			get;
			set;
		}

		/// <summary>
		/// Shows a rewarded video, first offering it in a popup if pShowPrePopup, and reporting the
		/// reward in a popup afterwards if pShowPostPopup.
		/// </summary>
		public void ShowV4VC(bool pShowPrePopup, bool pShowPostPopup)
		{
			rewarded = false;
			showing = pShowPrePopup
				? AdColony.OfferV4VC(pShowPostPopup, C_V4VC_ZONE_ID)
				: AdColony.ShowV4VC(pShowPostPopup, C_V4VC_ZONE_ID);
		}

		/// <summary>
		/// Step it once a frame until it ends: it ends when the video has closed (at once if none
		/// could be shown).
		/// </summary>
		public IEnumerator WaitForV4VCClose()
		{
			while (showing)
			{
				yield return null;
			}
		}

		// The SDK's callbacks are static: a wrapper that is not showing a video ignores them.
		private void OnV4VCResult(bool pSuccess, string pName, int pAmount)
		{
			if (showing)
			{
				rewarded = pSuccess;
			}
		}

		private void OnVideoFinished(bool pAdShown)
		{
			if (!showing)
			{
				return;
			}

			showing = false;
			if (rewarded && onCloseAction != null)
			{
				rewarded = false;
				onCloseAction();
			}
		}
	}
}
