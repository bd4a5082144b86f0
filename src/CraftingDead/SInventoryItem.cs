/*
 * Value-type record of one inventory entry: its amount, whether it sits in the bottom bar, and
 * whether it is equipped.
 */
using System;

namespace CraftingDead
{
    [Serializable]
    public struct SInventoryItem
    {
        public bool inBottomBar;
        public bool isEquipped;
        public int amount;

        public SInventoryItem(int pAmount, bool pInBottomBar = false, bool pIsEquipped = false)
        {
            this = new SInventoryItem();
            amount = pAmount;
            inBottomBar = pInBottomBar;
            isEquipped = pIsEquipped;
        }
    }
}
