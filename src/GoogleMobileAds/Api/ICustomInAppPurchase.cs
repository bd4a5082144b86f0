/*
 * A purchase exposes its product id and takes its outcome through RecordResolution.
 */
namespace GoogleMobileAds.Api
{
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }
}
