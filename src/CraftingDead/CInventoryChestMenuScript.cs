/*
 * Shows the player's inventory inside the chest screen, taking its item list from the main
 * inventory menu. Choosing an item moves its whole stack into the chest currently open in the
 * world.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CInventoryChestMenuScript : CInventoryMenuScript
    {
        private CInGameController inGameController;

        private void Awake()
        {
            // Takes the main inventory menu's item list as this view's list before the remaining
            // setup runs.
            inventoryItemList = inventoryManager.inventoryMenuScript.inventoryItemList;
            /// Kontrola public promennych.
            CAssert.AutoCheck(this);
            wasInitialized = true;
            inGameController = CSingleton<CInGameController>.Instance;
            inGameController.crossMenu.GetBlockManager().inventoryMenuScript.wasInitialized = true;
            LoadItemsPrefabs();
        }

        public void ReloadGUI(Menu pMenu = Menu.InventoryCross)
        {
            SetReloadGUI();
            base.ReloadGUI(pMenu);
        }

        public override void SelectedItem(CInventoryItemComponent pInventoryItem)
        {
            if (selectedItem != null)
            {
                HighlightItem(selectedItem, defaultFrame);
            }

            selectedItem = pInventoryItem;
            HighlightItem(selectedItem, selectedFrame);

            // The clicked item is highlighted first, then only its type is passed on, and
            // MoveItemToChest moves the full inventory amount of that type.
            inGameController.chestMenu.MoveItemToChest(pInventoryItem.type, inGameController.world.currentChest);
        }
    }
}
