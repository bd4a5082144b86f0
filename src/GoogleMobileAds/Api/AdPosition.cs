/*
 * Seven screen anchors for placing an ad view, with Top first at 0.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
