// Stand-in for GoogleMobileAds.Api.AdFailedToLoadEventArgs (Google Mobile Ads SDK), written from the project's call sites.
using System;

namespace GoogleMobileAds.Api
{
	/// <summary>Only named as an event argument type; no member is read.</summary>
	public class AdFailedToLoadEventArgs : EventArgs
	{
	}
}
