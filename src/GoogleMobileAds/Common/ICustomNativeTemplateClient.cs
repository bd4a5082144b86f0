namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    // A native template ad interface.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the unique CustomNativeTemplate ID.
        string GetTemplateId();

        // Returns a byte array of a native ad image asset.
        byte[] GetImageByteArray(string key);

        // Returns the available list of asset names.
        List<string> GetAvailableAssetNames();

        // Returns a text asset identified by the given key.
        string GetText(string key);

        // Performs a click.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
