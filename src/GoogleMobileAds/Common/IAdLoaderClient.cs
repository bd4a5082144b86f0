namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // An ad loader client interface.
    internal interface IAdLoaderClient
    {
        // Occurs when the ad loader fails to load an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad with the provided ad request.
        void LoadAd(AdRequest request);
    }
}
