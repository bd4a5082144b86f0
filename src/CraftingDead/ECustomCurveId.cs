/*
 * Curve identifiers numbered 0 to 2, with None first as the default.
 */
namespace CraftingDead
{
    public enum ECustomCurveId
    {
        None = 0,

        DistanceScale,
        NoScale
    }
}
