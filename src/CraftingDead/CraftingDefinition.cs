/*
 * Two int enums: crafting sources with None at 0, and inventory tabs with Favorite at 0.
 */
using UnityEngine;

namespace CraftingDead
{
    public enum ECraftingSource
    {
        None = 0,
        CraftingTable,
        Furnace
    }

    public enum ECraftingTab
    {
        Favorite = 0,
        Block,
        Weapon,
        Armor,
        Food,
        Other
    }
}
