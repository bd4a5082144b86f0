namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // A banner view client interface.
    internal interface IBannerClient
    {
        // Occurs when an ad is received.
        event EventHandler<EventArgs> OnAdLoaded;

        // Occurs when an ad request fails.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when an ad is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // Occurs when an ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // Occurs when the user triggered an event that will leave the app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view with the specified width, height and position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner view on the screen.
        void ShowBannerView();

        // Hides the banner view from the screen.
        void HideBannerView();

        // Destroys the banner and releases the underlying view resources.
        void DestroyBannerView();
    }
}
