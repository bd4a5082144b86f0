/*
 * Keeps the fixed row of quick-select slots shown while walking. barItems holds one block type per
 * slot, with None meaning empty, and the parallel frame, image and counter arrays display it.
 * Inventory changes arrive through OnAddedPiece and OnRemovedPiece and redraw the matching slot.
 * Selection changes go to the player manager, so the held item follows the highlighted slot.
 * Moving an item between bar and inventory also flips the inventory's bottom-bar flag through
 * SetItemState and adds or removes its inventory tile. Awake must run before Init, because it
 * allocates barItems and fetches every manager from CInGameController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Class manages visible part of inventory which is visible during walking in-game.
    /// </summary>
    public class CBottomBarManager
        : CMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Obrazek pouzivany pro nevybranou polozku")]
        Sprite defaultBarItemImage;

        [SerializeField]
        [Tooltip("Obrazek pouzivany pro vybranou polozku")]
        Sprite selectedBarItemImage;

        /// <summary>
        /// Frames, images and counters are indexed by slot, in step with barItems, and LoadGuiItem
        /// writes the same index into all three.
        /// </summary>
        [SerializeField]
        [Tooltip("Obrazky ramecku polozek ve spodnim panelu")]
        Image[] barItemFrames;

        [SerializeField]
        [Tooltip("Obrazky polozek ve spodnim panelu")]
        Image[] barItemImages;

        [SerializeField]
        [Tooltip("Mnozstvi polozky ve spodnim panelu")]
        Text[] barItemCounters;
        
        /// <summary>
        /// Distance passed to IsBlockTypeNear when the cross menu opens; it is read from config in
        /// Awake.
        /// </summary>
        int sourceSearchRadius;
        CInventoryManager inventoryManager;
        CCraftingManager craftingManager;
        CFusionManager fusionManager;
        CInGameController inGameController;
        CInGameManager inGameManager;
        CPlayerManager playerManager;

        /// <summary>
        /// Slot count used by every redraw loop; barItems is sized from it in Awake.
        /// </summary>
        int C_BOTTOMBAR_ITEMS = CConfigPlayer.C_BOTTOM_BAR_ITEM_COUNT;
        /// <summary>
        /// Slot contents, where EBlockType.None marks an empty slot.
        /// </summary>
        EBlockType[] barItems;

        /// <summary>
        /// Items in bottom bar.
        /// </summary>
        public EBlockType[] BackpackItems
        {
            // Returns the live array, so changes the caller makes alter the bar directly.
            get { return barItems; }
        }

        /// <summary>
        /// Index of the highlighted slot; it stays 0 until the first SelectItem call.
        /// </summary>
        public int SelectedIndex { get; private set; }

        /// <summary>
        /// Gives None when the selected slot is empty.
        /// </summary>
        public EBlockType SelectedItemType { get { return barItems[SelectedIndex]; } }

        void Awake()
        {
            CAssert.AutoCheck(this);

            inGameController = CInGameController.Instance;
            inGameManager = inGameController.inGameManager;
            playerManager = inGameController.playerManager;
            inventoryManager = inGameController.crossMenu.GetBlockManager();
            craftingManager = inGameController.crossMenu.GetCraftManager();
            fusionManager = inGameController.crossMenu.GetFusionManager();

            barItems = new EBlockType[C_BOTTOMBAR_ITEMS];
            sourceSearchRadius = CConfigPlayer.C_CRAFT_SOURCE_RANGE;
        }

        /// <summary>
        /// Inicializuje ihned po nacteni spodni panel s preddefinovanymi block prvky a obrazky.
        /// </summary>
        /// <param name="pBackpackItems">Typy block prvku, ktere chceme v panelu.</param>
        public void Init(IList<EBlockType> pBackpackItems)
        {
            // Keeps the current selection, which is slot 0 on a first call.
            Init(pBackpackItems, SelectedIndex);
        }

        /// <summary>
        /// Inicializuje ihned po nacteni spodni panel s preddefinovanymi block prvky a obrazky.
        /// </summary>
        /// <param name="pBackpackItems">Typy block prvku, ktere chceme v panelu.</param>
        /// <param name="pSelectedIndex">Specify the item to be selected from this panel.</param>
        public void Init(IList<EBlockType> pBackpackItems, int pSelectedIndex)
        {
            // Input index i maps to slot i. None entries leave their slot untouched, and only
            // types the inventory holds are placed and flagged as bar items.
            for (int i = 0; i < pBackpackItems.Count; i++)
            {
                var barItem = pBackpackItems[i];
                if (barItem == EBlockType.None)
                    continue;

                if (inventoryManager.IsInInventory(barItem))
                {
                    barItems[i] = barItem;
                    inventoryManager.SetItemState(barItem, true);
                }
                else
                {
                    CDebug.LogError(barItem + " je v spodnom panelu (BackpackItems), ale nie je v inventari (inventoryItems)", this);
                }
            }

            // All slots are redrawn first, then the selection is made, so the player is handed the
            // type now in the chosen slot.
            ReloadGUI();
            SelectItem(pSelectedIndex);
        }

        public void ReloadGUI()
        {
            for (int i = 0; i < C_BOTTOMBAR_ITEMS; i++)
            {
                LoadGuiItem(i);
            }
        }

        public void LoadGuiItem(EBlockType pItemType)
        {
            for (int i = 0; i < C_BOTTOMBAR_ITEMS; i++)
            {
                // Only the first slot holding the type is redrawn; a type that is not in the bar
                // changes nothing.
                if (barItems[i] == pItemType)
                {
                    LoadGuiItem(i);
                    break;
                }
            }
        }

        void LoadGuiItem(int pItemIndex)
        {
            EBlockType oItemInSlot = barItems[pItemIndex];

            // Color is a struct, so the copy's alpha is changed and written back at the end; alpha
            // 0 hides an empty slot's image.
            Color oItemColor = barItemImages[pItemIndex].color;
            if (oItemInSlot == EBlockType.None)
            {
                //nic vpanelu
                barItemImages[pItemIndex].sprite = null;
                barItemCounters[pItemIndex].text = string.Empty;

                oItemColor.a = 0;
            }
            else if (CInGameController.Instance.gameMode != CCraftingDead.EGameMode.SurvivalMode)
            {
                //nekonecne
                barItemImages[pItemIndex].sprite = CConfigBlocks.GetBlockSprite(oItemInSlot);
                // Outside survival mode the amount is not tracked, so the slot shows the sprite
                // with no counter.
                barItemCounters[pItemIndex].text = string.Empty;

                oItemColor.a = 1;
            }
            else
            {
                // In survival the counter shows the inventory amount. An amount of 0, including a
                // type no longer in the inventory, empties the slot itself.
                int amount = inventoryManager.GetItemAmount(oItemInSlot);
                if (amount == 0)
                {
                    barItems[pItemIndex] = EBlockType.None;
                    barItemImages[pItemIndex].sprite = null;
                    barItemCounters[pItemIndex].text = string.Empty;
                    oItemColor.a = 0;
                }
                else
                {
                    barItemImages[pItemIndex].sprite = CConfigBlocks.GetBlockSprite(oItemInSlot);
                    barItemCounters[pItemIndex].text = amount.ToString();
                    oItemColor.a = 1;
                }
            }
            barItemImages[pItemIndex].color = oItemColor;
            // The frame marks selection regardless of content, so an empty selected slot still
            // shows the selected frame.
            barItemFrames[pItemIndex].sprite = (pItemIndex == SelectedIndex) ? selectedBarItemImage : defaultBarItemImage;
        }

        public void ReloadSelectedGuiItem()
        {
            LoadGuiItem(SelectedIndex);
            // Hands the player the slot's type, which may have just become None.
            playerManager.SelectItem(SelectedItemType);
        }

        public void ItemClick(int pIndex)
        {
            SelectItem(pIndex);
        }
        
        /// <summary>
        /// Oteviráme a zavíráme crosshair menu (inventář) .
        /// </summary>
        public void ItemInventoryClick()
        {
            // Only these two menu names act; any other open menu ignores the click.
            switch (inGameManager.GetActualMenu())
            {
                case "InGameMenu":
                    OpenCrossMenu();
                    break;
                case "CrossMenu":
                    CloseCrossMenu();
                    break;
            }
        }

        void OpenCrossMenu()
        {
            // Workbench and furnace proximity are sampled once, when the menu opens, and the
            // furnace result is shared with the fusion manager.
            craftingManager.IsNearCraftingTable =
                playerManager.IsBlockTypeNear(EBlockType.Workbench, sourceSearchRadius);

            craftingManager.IsNearFurnace =
                playerManager.IsBlockTypeNear(EBlockType.Furnace, sourceSearchRadius);

            fusionManager.IsNearFurnace = craftingManager.IsNearFurnace;

            inGameController.handPicker.OnHandMove(0);
            inGameController.crossMenu.ToogleMenu();
        }

        void CloseCrossMenu()
        {
            inGameController.crossMenu.ToogleMenu();
        }

        public void SelectItem(int pIndex)
        {
            // Selection is frozen while the chest menu is open.
            if (inGameController.inGameManager.IsInChestMenu)
                return;

            int oLastSelectedIndex = SelectedIndex;
            // The clamp keeps the index inside the image array: 12 with 9 images gives 8, and -1
            // gives 0.
            SelectedIndex = Mathf.Clamp(pIndex, 0, barItemImages.Length - 1);

            EBlockType newItemType = barItems[SelectedIndex];

            //pokud je crossMenu(inventar) otevren, prohozim teip itemu za frame
            if (newItemType != EBlockType.None && inGameController.crossMenu.IsInventoryOpen)
            {
                // With the inventory open, choosing a filled slot sends its item back. The
                // bottom-bar flag is cleared, a tile is created if missing, the grid is reloaded
                // and the slot is emptied, so the player ends up holding None.
                inventoryManager.SetItemState(barItems[SelectedIndex], false);
                inventoryManager.AddPrefab(barItems[SelectedIndex]);
                inventoryManager.ReloadGUI();
                barItems[SelectedIndex] = EBlockType.None;
            }
            playerManager.SelectItem(SelectedItemType);

            // Both the previous and the new slot are redrawn so their frames swap; if they are the
            // same slot it is simply redrawn twice.
            LoadGuiItem(oLastSelectedIndex);
            LoadGuiItem(SelectedIndex);
        }

        /// <summary>
        /// Prida block prvek do spodniho panelu na prvni volne misto.
        /// </summary>
        /// <param name="pType">Typ block prvku.</param>
        public void AddToPanelOnFreePlace(EBlockType pType)
        {
            // Holds the first empty slot found, or -1 when the bar is full.
            int freeIndex = -1;
            for (int i = 0; i < barItems.Length; i++)
            {
                EBlockType currentItem = barItems[i];
                // A type already anywhere in the bar stops the method, even after a free slot was
                // found. For example, [Stone, None, Wood] with Wood adds nothing, while [Stone,
                // None, None] with Wood fills slot 1.
                if (pType == currentItem)
                    return;
                if (currentItem == EBlockType.None && freeIndex == -1)
                {
                    freeIndex = i;
                }
            }
            // A full bar leaves the type out silently.
            if (freeIndex == -1)
                return;

            barItems[freeIndex] = pType;
        }

        /// <summary>
        /// Umisti specifikovany typ block prvku na vybranou pozici v panelu.
        /// </summary>
        /// <param name="pType">Typ block prvku.</param>
        public void SetItemOnSelectedPlace(EBlockType pType)
        {
            // A type already in the bar, including None whenever some slot is empty, leaves the
            // bar unchanged.
            foreach (EBlockType item in barItems)
            {
                if (pType == item)
                    return;
            }

            barItems[SelectedIndex] = pType;
            // Redraws the slot and hands the player the new type.
            ReloadSelectedGuiItem();
        }

        /// <summary>
        /// Called when a new piece has been added.
        /// </summary>
        /// <param name="pType">Block type.</param>
        public void OnAddedPiece(EBlockType pType)
        {
            // Nothing to do if the piece is not in the bottom bar.
            if (System.Array.IndexOf(barItems, pType) == -1)
                return;

            LoadGuiItem(pType);
        }

        /// <summary>
        /// Sets the items amount. Called when backpack changed (some items added or removed).
        /// </summary>
        /// <param name="pType">Block type.</param>
        public void OnRemovedPiece(EBlockType pType)
        {
            // Nothing to do if the piece is not in the bottom bar.
            if (System.Array.IndexOf(barItems, pType) == -1)
                return;

            // When the held stack runs out the player holds nothing; LoadGuiItem then empties the slot.
            if (inventoryManager.GetItemAmount(pType) == 0 && SelectedItemType == pType)
            {
                playerManager.SelectItem(EBlockType.None);
            }
            LoadGuiItem(pType);
        }

        public void RemoveAllItems()
        {
            // Only bar state is reset here; the inventory's bottom-bar flags are not touched.
            for (int i = 0; i < C_BOTTOMBAR_ITEMS; i++)
            {
                barItems[i] = EBlockType.None;
                barItemImages[i].sprite = null;
                barItemCounters[i].text = string.Empty;
                LoadGuiItem(i);
            }
            // Every slot is emptied and hidden before slot 0 is selected.
            SelectItem(0);
        }

        public bool EquipItem(EBlockType pType)
        {
            // Only the first matching slot is handled.
            int length = barItems.Length;
            for (int i = 0; i < length; i++)
            {
                if (barItems[i] == pType)
                {
                    // The item goes back to the inventory as an equipped tile, so it lands in the
                    // inactive list rather than the grid.
                    inventoryManager.SetItemState(barItems[i], false);
                    inventoryManager.AddPrefab(barItems[i], true);
                    barItems[i] = EBlockType.None;
                    // Equipping the held item leaves the player empty-handed.
                    if (SelectedIndex == i)
                    {
                        playerManager.SelectItem(EBlockType.None);
                    }
                    LoadGuiItem(i);
                    // True tells CInventoryManager.EquipItem that the bar owned the item, so it
                    // skips moving a menu tile.
                    return true;
                }
            }
            return false;
        }
    }
}
