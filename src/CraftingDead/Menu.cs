/*
 * Three menu layouts, with InventoryCross at 0 as the default.
 */
using UnityEngine;

namespace CraftingDead {
    public enum Menu {
        InventoryCross,

        InventoryChest,
        ChestChest
    }
}
