/*
 * Shows the contents of the chest currently open in the world, using the in-game chest menu as its
 * inventory source. Choosing an item highlights it and moves that whole stack from the chest into
 * the player's inventory.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CChestChestMenuScript : CInventoryMenuScript
    {
        protected override CInventoryManager inventoryManager
        {
            get
            {
                return CSingleton<CInGameController>.Instance.chestMenu;
            }
        }
        private CInGameController inGameController;

        private void Awake()
        {
            /// Kontrola public promennych.
            CAssert.AutoCheck(this);
            wasInitialized = true;
            inGameController = CSingleton<CInGameController>.Instance;
            LoadItemsPrefabs();
        }

        public void ReloadGUI(Menu pMenu = Menu.InventoryCross)
        {
            // Flags the view as needing a reload before the base class rebuilds it for the given
            // menu.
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

            // The chest's stored entry is looked up by the clicked item's type and then handed
            // over whole.
            inGameController.chestMenu.MoveItemFromChest(inGameController.world.currentChest.GetItem(pInventoryItem.type), inGameController.world.currentChest);
        }
    }
}
