/*
 * Two fusion tabs with explicit values: Resource is 0 and Energy is 1.
 */
namespace CraftingDead
{
    public enum EFusionTab
    {
        Resource = 0,
        Energy = 1
    }
}
