// Stand-in for GoogleMobileAds.Api.AdRequest (Google Mobile Ads SDK), written from the project's call sites.

namespace GoogleMobileAds.Api
{
	/// <summary>An ad request; it carries no targeting, since no caller sets any.</summary>
	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
