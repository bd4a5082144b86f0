namespace GoogleMobileAds.Api
{

    /// <summary> Interface for default in-app purchase handling. </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary> Process an in-app purchase. </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary> Returns true if this purchase should be considered valid, false otherwise.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary> The Google Play public key associated with this app in your Google Play
        /// Developer Console account. Used for verifying purchases.</summary>
        string AndroidPublicKey { get; }
    }

}
