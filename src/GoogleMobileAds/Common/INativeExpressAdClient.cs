namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // A native ad view client interface.
    internal interface INativeExpressAdClient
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

        // Creates a native express ad view with the specified size and position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the native express ad view on the screen.
        void ShowNativeExpressAdView();

        // Hides the native express ad view from the screen.
        void HideNativeExpressAdView();

        // Destroys the native express ad view and releases the underlying view resources.
        void DestroyNativeExpressAdView();
    }
}
