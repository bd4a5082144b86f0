/*
 * Builds and lays out the inventory grid. Each held type gets a tile cloned from
 * inventoryItemPrefab under itemsTableTransform, kept in inventoryItemList, or in
 * inventoryItemListInactive while equipped. Tiles are created only after Init, and layout is lazy:
 * changes set needToReloadGUI, and ReloadGUI positions tiles only once the SetSize coroutine has
 * worked out the column count. CInventoryManager drives it through LoadItemPrefab, RefreshItem,
 * SetItemInBottomBar and UnloadItemPrefab. A clicked tile comes back through SelectedItem, which
 * asks the manager to swap it with the selected bottom-bar slot.
 */
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CInventoryMenuScript
        : CMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Prefab polozky do inventare")]
        protected GameObject inventoryItemPrefab;
        [SerializeField]
        [Tooltip("Obrazek ramecku polozky, ktera neni vybrana")]
        protected Sprite defaultFrame;
        [SerializeField]
        [Tooltip("Obrazek ramecku polozky, ktera je vybrana")]
        protected Sprite selectedFrame;
        [SerializeField]
        [Tooltip("Misto, kam se budou polozky inventare vkladat")]
        RectTransform itemsTableTransform;

        /// <summary>
        /// The highlighted tile; it is set to null when its swap with the bar leaves nothing to
        /// show.
        /// </summary>
        protected CInventoryItemComponent selectedItem;

        [SerializeField]
        [Tooltip("Mezera mezi jednotlivymi polozkami v inventari")]
        float inventoryItemSpace = 75.0f;
        [SerializeField] [Tooltip("Zaciatocna pozicia prvni polozky")]
        Vector2 startPos = new Vector2(-300.0f, 240.0f);
        [SerializeField]
        [Tooltip("Sirka mezery mezi pravou stranou block menu a posledni polozkou v rade")]
        float endPosX = 10.0f;
        /// <summary>
        /// Active tiles, laid out by ReloadGUI. The next list holds equipped tiles, which stay out
        /// of the grid.
        /// </summary>
        public List <CInventoryItemComponent> inventoryItemList = new List<CInventoryItemComponent>();
        public List <CInventoryItemComponent> inventoryItemListInactive = new List<CInventoryItemComponent>();
        /// <summary>
        /// LoadItemPrefab creates nothing until Init sets this.
        /// </summary>
        public bool wasInitialized;
        /// <summary>
        /// Starts true so the first ReloadGUI after SetSize lays out every tile.
        /// </summary>
        public bool needToReloadGUI = true;
        bool wasWindowSet;
        /// <summary>
        /// Tiles per row, set by SetSize; ReloadGUI does nothing until then.
        /// </summary>
        int columns;

        protected virtual CInventoryManager inventoryManager
        {
            // Looked up on each access rather than cached.
            get { return CInGameController.Instance.crossMenu.GetBlockManager(); }
        }

        void Awake()
        {
            CAssert.AutoCheck(this);
        }

        public IEnumerator SetSize()
        {
            // Waits one frame so the RectTransform sizes are current.
            yield return null;//cekam na updatnuti size k ziskani spravne velikosti itemsTableTransform
            float maxSizeX = this.GetComponent<RectTransform>().sizeDelta.x +
                             itemsTableTransform.parent.GetComponent<RectTransform>().sizeDelta.x -
                             endPosX;
            float prefabSize = inventoryItemPrefab.GetComponent<RectTransform>().sizeDelta.x;
            // The number of tiles that fit, truncated, minus two. For example, 700 + 300 - 10 =
            // 990 wide with a 70-wide prefab gives 14 - 2 = 12 columns.
            columns = (int) (maxSizeX/prefabSize) - 2;
            wasWindowSet = true;
        }

        /// <summary>
        /// Inicializuje inventory menu
        /// </summary>
        public void Init()
        {
            // Set before loading, because LoadItemPrefab returns early while this is false.
            wasInitialized = true;
            LoadItemsPrefabs();
        }

        protected void LoadItemsPrefabs()
        {
            // The flag lives on the shared inventory manager, so these tiles are built once even
            // if Init runs again.
            if (inventoryManager.prefabsLoaded)
                return;

            Dictionary<EBlockType, SInventoryItem> allItems = inventoryManager.GetItems(false);
            foreach (KeyValuePair<EBlockType, SInventoryItem> inventoryItem in allItems)
            {
                if (inventoryItem.Value.inBottomBar)
                    continue;
                // Equipped items go straight to the inactive list.
                LoadItemPrefab(inventoryItem.Key, inventoryItem.Value.isEquipped);
            }
            inventoryManager.prefabsLoaded = true;
        }

        /// <summary>
        /// Returns true if there is InventoryItemComponent which have pType
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public bool ContainsType(EBlockType pType)
        {
            foreach (CInventoryItemComponent inventoryItem in inventoryItemList)
            {
                if (inventoryItem.type == pType)
                    return true;
            }

            // Equipped tiles count too, so AddPrefab does not clone a second tile for them.
            foreach (CInventoryItemComponent inventoryItem in inventoryItemListInactive)
            {
                if (inventoryItem.type == pType)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Načte prefab polozky.
        /// </summary>
        /// <param name="pItemType">Item type.</param>
        public void LoadItemPrefab(EBlockType pItemType, bool pEquiped = false)
        {
            if (!wasInitialized)
                return;

            //vytvoreni prefabu
            GameObject inventoryItem = Instantiate(inventoryItemPrefab, itemsTableTransform);
            inventoryItem.name = "Item" + pItemType;
            inventoryItem.SetActive(false);

            // The amount comes from the manager, so the type must already be in its dictionary;
            // AddItem adds it before calling.
            int oItemAmount = inventoryManager.GetItemAmount(pItemType);

            //nacteni a nastaveni inventoryItemComponentu s typem a pocatecnim mnozstvim
            var component = inventoryItem.GetComponent<CInventoryItemComponent>();
            component.Init(this, pItemType, oItemAmount, pEquiped);

            if (pEquiped) inventoryItemListInactive.Add(component);
            else inventoryItemList.Add(component);

            needToReloadGUI = true;
        }

        public void UnloadAllItemPrefabs()
        {
            // Runs backward because UnloadItemPrefab removes from this list; equipped tiles are
            // left alone.
            for (int i = inventoryItemList.Count - 1; i >= 0; i--)
            {
                UnloadItemPrefab(inventoryItemList[i].type);
            }
        }

        /// <summary>
        /// Unload profab item from gui inventory
        /// </summary>
        /// <param name="pItemType">Item type.</param>
        public void UnloadItemPrefab(EBlockType pItemType)
        {
            for (int i = 0; i < inventoryItemList.Count; i++)
            {
                var oInventoryItemComponent = inventoryItemList[i];
                if (oInventoryItemComponent.type == pItemType)
                {
                    // Unity defers Destroy to the end of the frame, so the component stays usable
                    // until then.
                    Destroy(oInventoryItemComponent.gameObject);
                    inventoryItemList.Remove(oInventoryItemComponent);
                }
            }
            needToReloadGUI = true;
        }

        /// <summary>
        /// Přemístí itemy na plochu podle předem zadaných hodnot pro jejich rozložení.
        /// </summary>
        public void ReloadGUI(Menu pMenu = Menu.InventoryCross)
        {
            if (wasWindowSet && needToReloadGUI)
            {
                int row = -1;
                int column = 0;
                int oIcCount = inventoryItemList.Count;
                for (int i = 0; i < oIcCount; i++)
                {
                    CInventoryItemComponent icItem = inventoryItemList[i];

                    if (icItem.isEquiped)
                        continue;

                    // Tiles report clicks to the chosen menu script: this one, or the inventory or
                    // chest side of the chest menu.
                    switch (pMenu)
                    {
                        case Menu.InventoryCross:
                            icItem.inventoryMenuScript = this;
                            break;
                        case Menu.InventoryChest:
                            icItem.inventoryMenuScript = CInGameController.Instance.chestMenu.inventoryChestMenuScript;
                            break;
                        case Menu.ChestChest:
                            icItem.inventoryMenuScript = CInGameController.Instance.chestMenu.chestChestMenuScript;
                            break;
                    }
                    // Tiles flagged as not in the inventory, as SetItemInBottomBar does for bar
                    // items, keep their tile but take no grid place; their owner was still updated
                    // above.
                    if (!icItem.isInInventory)
                        continue;

                    // Only placed tiles advance the counter, and each wrap to 0 starts a new row.
                    // With 12 columns, the 13th placed tile gets modCol 0 and row 1, at startPos +
                    // (0, -75).
                    int modCol = column%columns;
                    column++;
                    if (modCol == 0)
                    {
                        row++;
                    }

                    GameObject item = icItem.gameObject;
                    item.transform.SetParent(itemsTableTransform);
                    item.transform.localScale = CVector3.one;
                    item.transform.localPosition = (Vector3) startPos + new Vector3(modCol*inventoryItemSpace, -row*inventoryItemSpace);
                    item.SetActive(true);
                }

                {
                    var size = itemsTableTransform.sizeDelta;
                    // Height uses the full active count, skipped tiles included, in float
                    // division. For example, 24 tiles and 12 columns give 3 * 74 = 222, plus the
                    // parent's rect y and 25.
                    size.y = (((float) inventoryItemList.Count/columns) + 1)*74 +
                             itemsTableTransform.parent.GetComponent<RectTransform>().rect.y + 25;
                    itemsTableTransform.sizeDelta = size;
                }
                // Cleared only after a layout, so a request made before SetSize waits for it.
                needToReloadGUI = false;
            }
        }

        /// <summary>
        /// Set reloadGUI so it will be reloaded in next update
        /// </summary>
        public void SetReloadGUI()
        {
            needToReloadGUI = true;
        }

        /// <summary>
        /// Připojuje event na zvolení nového itemu v guiBottomBar.
        /// </summary>
        /// <param name="pInventoryItem">Item guiInventory.</param>
        public virtual void SelectedItem(CInventoryItemComponent pInventoryItem)
        {
            needToReloadGUI = true;
            if (selectedItem != null)
            {
                HighlightItem(selectedItem, defaultFrame);
            }

            // selectedItem must be set before SwitchItems, because the manager calls back into
            // SetGuiItemOnSelectedPlace, which retypes or removes this same tile using the bar
            // slot's previous type.
            selectedItem = pInventoryItem;
            HighlightItem(selectedItem, selectedFrame);
            inventoryManager.SwitchItems(pInventoryItem.type);
        }

        /// <summary>
        /// Vymeni polozku na vybranem miste.
        /// </summary>
        /// <param name="pNewItem">InventoryItemType.</param>
        public void SetGuiItemOnSelectedPlace(EBlockType pNewItem)
        {
            // None means the bar slot was empty, so the tile has nothing left to hold and is
            // removed.
            if (pNewItem == EBlockType.None)
            {
                UnloadItemPrefab(selectedItem.type);
                selectedItem.Hide();
                selectedItem = null;
                ReloadGUI();
            }
            else
            {
                // Otherwise the tile is reused for the swapped-out type, unequipped, with that
                // type's current amount.
                selectedItem.name = "Item" + pNewItem;
                int newItemAmount = inventoryManager.GetItemAmount(pNewItem);
                selectedItem.Init(this, pNewItem, newItemAmount, false);
            }
        }

        /// <summary>
        /// Nastaví ItemComponentu s předaným typem nové mnozství.
        /// </summary>
        public void RefreshItem(EBlockType pType, int pAmount)
        {
            foreach (CInventoryItemComponent inventoryItem in inventoryItemList)
            {
                if (inventoryItem.type == pType)
                {
                    inventoryItem.ChangeAmountText(pAmount);
                    return;
                }
            }
            // An equipped tile keeps its place in the inactive list; only its amount changes.
            foreach (CInventoryItemComponent inventoryItem in inventoryItemListInactive)
            {
                if (inventoryItem.type == pType)
                {
                    inventoryItem.ChangeAmountText(pAmount);
                    return;
                }
            }
            // Reached only when no tile of the type exists in either list.
            needToReloadGUI = true;
        }

        public void SetItemInBottomBar(EBlockType pType, bool pIsInBottomBar)
        {
            foreach (CInventoryItemComponent inventoryItem in inventoryItemList)
            {
                if (inventoryItem.type == pType)
                {
                    // A tile moved to the bar is kept but skipped by ReloadGUI, and only a return
                    // to the inventory requests a new layout. Equipped tiles are not searched.
                    inventoryItem.isInInventory = !pIsInBottomBar;
                    if (!pIsInBottomBar)
                    {
                        needToReloadGUI = true;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Sets the frame image.
        /// </summary>
        /// <param name="pItem">Item.</param>
        /// <param name="pFrameSprite">Frame sprite.</param>
        public void HighlightItem(CInventoryItemComponent pItem, Sprite pFrameSprite)
        {
            pItem.SetFrameImage(pFrameSprite);
        }

        public void EquipItem(EBlockType pType, bool pState)
        {
            // Equipping moves the tile to the inactive list. Unequipping moves it back, or creates
            // a fresh active tile when no equipped tile exists.
            if (pState)
            {
                int count = inventoryItemList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (inventoryItemList[i].type == pType)
                    {
                        var inventoryItem = inventoryItemList[i];
                        inventoryItemList.RemoveAt(i);
                        inventoryItemListInactive.Add(inventoryItem);
                        inventoryItem.Equip(true);
                        return;
                    }
                }
            }
            else
            {
                int count = inventoryItemListInactive.Count;
                for (int i = 0; i < count; i++)
                {
                    if (inventoryItemListInactive[i].type == pType)
                    {
                        var inventoryItem = inventoryItemListInactive[i];
                        inventoryItemListInactive.RemoveAt(i);
                        inventoryItemList.Add(inventoryItem);
                        inventoryItem.Equip(false);
                        return;
                    }
                }

                LoadItemPrefab(pType);
            }
        }
    }
}
