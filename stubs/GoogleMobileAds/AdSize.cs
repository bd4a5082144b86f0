// Stand-in for GoogleMobileAds.Api.AdSize (Google Mobile Ads SDK), written from the project's call sites.

namespace GoogleMobileAds.Api
{
	/// <summary>A banner size in dp.</summary>
	public class AdSize
	{
		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }

		public int Height { get; private set; }
	}
}
