/*
 * Purchase outcomes numbered 0 to 3, with Failure first, so an unset value reads as Failure.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
