using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Class manages items which user picked up.
    /// </summary>
    public class CInventoryManager
        : CMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Skript ovladajici menu inventare")]
        public CInventoryMenuScript inventoryMenuScript;

        private CBottomBarManager bottomBarManager;
        private CArmorManager armorManager;

        /// <summary>
        /// Keyed by block type with a custom comparer, so each type has at most one entry; the
        /// struct values are copies, so every change must be written back into the dictionary.
        /// </summary>
        private Dictionary<EBlockType, SInventoryItem> inventoryItems =
            new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());

        /// <summary>
        /// Všetky položky v inventári
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> itemsAll { get { return inventoryItems; } }

        /// <summary>
        /// Položky v inventári bez položiek v spodnom panele (bottom bar)
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> itemsInInventoryOnly { get { return GetItems(false); } }

        /// <summary>
        /// Položky v spodnom panele (bottom bar)
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> itemsInBottomBarOnly { get { return GetItems(true); } }

        /// <summary>
        /// True if any prefabs of items in inventory are loaded.
        /// </summary>
        public bool prefabsLoaded;

        /// <summary>
        /// Fails early when serialized references such as inventoryMenuScript are left unassigned.
        /// </summary>
        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        /// <summary>
        /// Relayout runs each time the object is enabled, but the menu only moves tiles once its
        /// window size is known and a reload is pending.
        /// </summary>
        void OnEnable()
        {
            ReloadGUI();
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public void Init(Dictionary<EBlockType, SInventoryItem> pInventoryItems, IList<EBlockType> pBackpackItems = null)
        {
            // These managers come from the game controller and are cached here, so Init must run
            // before AddItem, RemoveItem, SwitchItems or EquipItem.
            bottomBarManager = CInGameController.Instance.bottomBar;
            armorManager = CInGameController.Instance.crossMenu.GetArmorManager();
            // Entries are merged into the existing dictionary rather than replacing it, so types
            // not in pInventoryItems keep their previous state.
            foreach (KeyValuePair<EBlockType, SInventoryItem> kvp in pInventoryItems)
            {
                var inventoryItem = kvp.Value;
                // With no backpack list, each item keeps the inBottomBar flag it arrived with;
                // with a list, only the listed types are marked as in the bar.
                if (pBackpackItems != null)
                    inventoryItem.inBottomBar = pBackpackItems.Contains(kvp.Key);
                inventoryItems[kvp.Key] = inventoryItem;
            }
            // Runs after the dictionary is filled, because the menu builds its tiles from the
            // items present at this point.
            inventoryMenuScript.Init();
        }

        /// <summary>
        /// Gets the item from inventory by specified block type.
        /// </summary>
        /// <param name="pType">Type of block.</param>
        public SInventoryItem GetItem(EBlockType pType)
        {
            // Throws KeyNotFoundException for a type that is not held; use GetItemAmount for a
            // lookup that returns 0 instead.
            return inventoryItems[pType];
        }

        /// <summary>
        /// Gets the amount of items by specified item type.
        /// </summary>
        /// <param name="pType">Type of block.</param>
        public int GetItemAmount(EBlockType pType)
        {
            SInventoryItem inventoryItem;
            return inventoryItems.TryGetValue(pType, out inventoryItem) ? inventoryItem.amount : 0;
        }

        /// <summary>
        /// Swap guiItem on selected place in guiBottomBar.
        /// </summary>
        /// <param name="pInventoryItemType">Inventory item type intended for Spodni panel.</param>
        public void SwitchItems(EBlockType pInventoryItemType)
        {
            // Read the bar slot's current type before any state changes, because
            // SetItemOnSelectedPlace below overwrites that slot.
            EBlockType changeItemType = bottomBarManager.SelectedItemType;
            // The outgoing bar item returns to the inventory window and the chosen item leaves it;
            // SetItemState only logs and returns for None or a missing type.
            SetItemState(changeItemType, false);
            SetItemState(pInventoryItemType, true);
            // The window tile clicked is re-initialised as the outgoing bar item, or removed when
            // the bar slot was empty.
            inventoryMenuScript.SetGuiItemOnSelectedPlace(changeItemType);
            bottomBarManager.SetItemOnSelectedPlace(pInventoryItemType);
        }

        /// <summary>
        /// Add given item in given amount to inventory and creates a prefab for the item.
        /// </summary>
        public void AddItem(EBlockType pType, int pAmount = 1, bool pEquiped = false)
        {
            // Zero or negative amounts are ignored, so this method can never reduce a count.
            if (pAmount <= 0)
            {
                CDebug.Log("Nic k pridani.");
                return;
            }

            // Outside Survival mode nothing is counted, because the bar then shows items without
            // an amount.
            if (CInGameController.Instance.gameMode != CCraftingDead.EGameMode.SurvivalMode)
                return;

            SInventoryItem inventoryItem;
            if (inventoryItems.TryGetValue(pType, out inventoryItem))
            {
                inventoryItem.amount += pAmount;
                inventoryItems[pType] = inventoryItem;
                inventoryMenuScript.RefreshItem(pType, inventoryItem.amount);
            }
            else
            {
                // TryGetValue left a default struct here, so the new entry starts at pAmount and
                // has both flags false.
                inventoryItem.amount += pAmount;
                inventoryItems.Add(pType, inventoryItem);
                // A new type gets a fresh tile; an existing type only has its amount text updated.
                inventoryMenuScript.LoadItemPrefab(pType, pEquiped);
            }

            // Armor is also reported to the armor manager once per call, whatever pAmount is.
            if (CConfigBlocks.GetBlockCategory(pType) == EBlockCategory.Armor)
            {
                armorManager.AddItem(pType);
            }

            // The bar refreshes its icon and count only when this type is in one of its slots.
            bottomBarManager.OnAddedPiece(pType);
        }

        /// <summary>
        /// Remove specified amount of item with given type and removes its prefab.
        /// </summary>
        public void RemoveItem(EBlockType pType, int pAmount = 1)
        {
            // Same mode gate as AddItem, so counts stay untouched outside Survival.
            if (CInGameController.Instance.gameMode != CCraftingDead.EGameMode.SurvivalMode)
                return;

            SInventoryItem inventoryItem;
            try
            {
                inventoryItem = inventoryItems[pType];
            }
            catch (KeyNotFoundException)
            {
                Debug.Log("Tento blok neni v inventari!");
                return;
            }

            // The entry is removed only when the count lands exactly on 0; removing more than is
            // held stores a negative amount and keeps the tile.
            inventoryItem.amount -= pAmount;
            if (inventoryItem.amount == 0)
            {
                inventoryItems.Remove(pType);
                inventoryMenuScript.UnloadItemPrefab(pType);
            }
            else
            {
                inventoryItems[pType] = inventoryItem;
                inventoryMenuScript.RefreshItem(pType, inventoryItem.amount);
            }

            // The armor manager gets one call per removal, even when only part of the stack is
            // removed.
            if (CConfigBlocks.GetBlockCategory(pType) == EBlockCategory.Armor)
            {
                armorManager.RemoveItem(pType);
            }

            // Must run after the dictionary update, because the bar reads the new amount and
            // clears its slot at 0.
            bottomBarManager.OnRemovedPiece(pType);
        }

        /// <summary>
        /// Checks whether inventory contains desired item.
        /// </summary>
        /// <param name="pType">Block type.</param>
        /// <remarks>
        /// What it does <b>not</b> do: Check whether inventory has enough pieces of some block.
        /// Use <see cref="IsInInventoryAmount"/> for such check.
        /// </remarks>
        public bool IsInInventory(EBlockType pType)
        {
            // None marks an empty bar slot and is never treated as held.
            if (pType == EBlockType.None)
                return false;
            return inventoryItems.ContainsKey(pType);
        }

        /// <summary>
        /// Is in inventory speciefied amount of blockType ?
        /// </summary>
        public bool IsInInventoryAmount(EBlockType pType, int pAmount)
        {
            if (pType == EBlockType.None)
                return false;
            SInventoryItem oInventoryItem;
            // A missing type leaves a default struct whose amount is 0, so the check then passes
            // only when pAmount is 0 or less.
            inventoryItems.TryGetValue(pType, out oInventoryItem);
            return oInventoryItem.amount >= pAmount;
        }

        /// <summary>
        /// Sets the state of item which will be in backpack.
        /// </summary>
        /// <param name="pType">P type.</param>
        /// <param name="pInBottomBar">If set to <c>true</c> is in bottom bar.</param>
        public void SetItemState(EBlockType pType, bool pInBottomBar)
        {
            // Empty bar slots pass None here, for example from SwitchItems, and are silently
            // ignored.
            if (pType == EBlockType.None)
                return;
            SInventoryItem inventoryItem;
            if (!inventoryItems.TryGetValue(pType, out inventoryItem))
            {
                CDebug.LogError(pType + " nenajdeny v inventari (inventoryItems)", this);
                return;
            }
            inventoryItem.inBottomBar = pInBottomBar;
            inventoryItems[pType] = inventoryItem;
            // Also hides or shows the matching tile in the inventory window.
            inventoryMenuScript.SetItemInBottomBar(pType, pInBottomBar);
        }

        /// <summary>
        /// Add an item prefab to inventory menu.
        /// </summary>
        /// <param name="pType">Type of block which have to have created prefab.</param>
        public void AddPrefab(EBlockType pType, bool pIsEquiped = false)
        {
            if (!inventoryItems.ContainsKey(pType))
            {
                CDebug.LogError(pType + " nenajdeny v inventari (inventoryItems)", this);
                return;
            }

            // Avoids a second tile for a type that already has one in either the active or the
            // equipped list.
            if (!inventoryMenuScript.ContainsType(pType))
                inventoryMenuScript.LoadItemPrefab(pType, pIsEquiped);
        }

        /// <summary>
        /// Returns a new dictionary of copies, so changing it has no effect on the inventory.
        /// </summary>
        public Dictionary<EBlockType, SInventoryItem> GetItems(bool pInBottomBar)
        {
            var oResult = new Dictionary<EBlockType, SInventoryItem>(new EBlockTypeComparer());
            foreach (KeyValuePair<EBlockType, SInventoryItem> kvp in inventoryItems)
            {
                if (kvp.Value.inBottomBar == pInBottomBar)
                    oResult.Add(kvp.Key, kvp.Value);
            }
            return oResult;
        }

        /// <summary>
        /// Returns list of items, which are in category specified with pCategory
        /// </summary>
        /// <param name="pCategory">Category of blocks.</param>
        /// <param name="pIgnoreBottomBar">If set to <c>true</c> ignore bottom bar.</param>
        /// <returns></returns>
        public List<EBlockType> GetItemTypesByCategory(EBlockCategory pCategory, bool pIgnoreBottomBar)
        {
            var itemsFrom = new List<EBlockType>();
            foreach (KeyValuePair<EBlockType, SInventoryItem> kvp in inventoryItems)
            {
                if (pIgnoreBottomBar && kvp.Value.inBottomBar)
                    continue; //ignore pieces from bar

                EBlockCategory oCategory = CConfigBlocks.GetBlockCategory(kvp.Key);
                // Treated as a flag test: an item matches when all of its category bits lie inside
                // pCategory, so None passes for any pCategory.
                if ((oCategory & pCategory) == oCategory)
                {
                    itemsFrom.Add(kvp.Key);
                }
            }

            return itemsFrom;
        }

        public virtual List<EBlockType> GetAllItemsType(bool pIgnoreBottomBar)
        {
            var itemsFrom = new List<EBlockType>();
            foreach (KeyValuePair<EBlockType, SInventoryItem> kvp in inventoryItems)
            {
                if (pIgnoreBottomBar && kvp.Value.inBottomBar)
                    continue; //ignore pieces from bar

                itemsFrom.Add(kvp.Key);
            }

            return itemsFrom;
        }

        /// <summary>
        /// Returns list of items, which are in category specified with pCategory
        /// </summary>
        /// <param name="pCategory">Category of blocks.</param>
        /// <param name="pIgnoreBottomBar">If set to <c>true</c> ignore bottom bar.</param>
        /// <returns></returns>
        public List<KeyValuePair<EBlockType, SInventoryItem>> GetItemsByCategory(EBlockCategory pCategory, bool pIgnoreBottomBar)
        {
            var itemsFrom = new List<KeyValuePair<EBlockType, SInventoryItem>>();
            foreach (KeyValuePair<EBlockType, SInventoryItem> kvp in inventoryItems)
            {
                if (pIgnoreBottomBar && kvp.Value.inBottomBar)
                    continue; //ignore pieces from bar

                EBlockCategory oCategory = CConfigBlocks.GetBlockCategory(kvp.Key);
                if ((oCategory & pCategory) == oCategory)
                {
                    itemsFrom.Add(kvp);
                }
            }

            return itemsFrom;
        }

        /// <summary>
        /// Removes all items from bottom bar.
        /// </summary>
        public void RemoveAllItemsFromBottomBar()
        {
            // Takes a snapshot first, because RemoveItem removes entries from the dictionary while
            // this loop runs.
            KeyValuePair<EBlockType, SInventoryItem>[] items = inventoryItems.ToArray();
            foreach(var item in items)
            {
                // Removing the full amount drops the entry and tells the bar, which then empties
                // the slot.
                if(item.Value.inBottomBar)
                    RemoveItem(item.Key, item.Value.amount);
            }
        }

        public void EquipItem(EBlockType pType, bool pEquiped)
        {
            SInventoryItem inventoryItem;
            // Only the stored flag is updated here; an unknown type is still passed to the bar and
            // the window below.
            if (inventoryItems.TryGetValue(pType, out inventoryItem))
            {
                inventoryItem.isEquipped = pEquiped;
                inventoryItems[pType] = inventoryItem;
            }

            // An item in the bar is moved out and given an equipped tile there, so the window does
            // not also need to move it.
            if (bottomBarManager.EquipItem(pType))
                return;

            inventoryMenuScript.EquipItem(pType, pEquiped);
        }

        public virtual void ReloadGUI(bool pReloadAnyway = false)
        {
            // Forces a relayout even when no change has marked the window as needing one.
            if (pReloadAnyway)
            {
                inventoryMenuScript.SetReloadGUI();
            }
            inventoryMenuScript.ReloadGUI();
        }
    }
}
