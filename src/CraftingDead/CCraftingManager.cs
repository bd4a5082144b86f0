/*
 * Runs the crafting menu: a scrolling list of recipe entries grouped by tab, a panel with four
 * resource slots and one product slot for the selected recipe, and a queue of six waiting
 * products. Init builds one entry per recipe, and each enable or inventory change re-sorts the
 * entries so craftable ones come first. Selecting an entry copies its recipe into craftingBlocks
 * and craftingProduct, and clicking it again raises the multipliers while the inventory still
 * covers them. The craft button removes the resources and queues the product. The first queue slot
 * runs a timed coroutine on the player manager, and OnItemCrafted pays out each piece and moves
 * the queue forward.
 */
using SolvoTix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    /// <summary>
    /// Obsahuje data a funkcionalitu craftingu. Resi vkladani polozek a odebirani surovin.
    /// </summary>
    public class CCraftingManager : CMonoBehaviour
    {
        #region Definitions #####################################################################################

        /// <summary>
        /// Used with tabsIconSelected and tabsIconNonSelected to pick the star sprite for the
        /// favorite button's image.
        /// </summary>
        private const int ICON_STAR = 0; // Pozice ikony hvezdy v tabech

        /// <summary>
        /// Number of queue slots walked in productList; productList must hold at least this many.
        /// </summary>
        private const int NUM_WAITLIST = 6;
        /// <summary>
        /// Resource slots in resourceList before the product slot; ResetResources clears from the
        /// recipe length up to this.
        /// </summary>
        private const int NUM_RESOURCES = 4;
        /// <summary>
        /// Index in resourceList of the product slot, right after the four resource slots.
        /// </summary>
        private const int PRODUCT_POS = 4;

        #endregion


        #region Serialized fields ###############################################################################

        [Tooltip("Prefab polozky, kterou lze craftit")]
        [SerializeField] private GameObject craftItemPrefab;

        [Header("Crafting Menu")]
        [Tooltip("Tlacitko pridat/odebrat z oblibenych")]
        [SerializeField] private Button favoriteButton;
        [Tooltip("Obrazek tlacitka pridat/odebrat z oblibenych")]
        [SerializeField] private Image favoriteImage;
        [Tooltip("Obrazky ohraniceni tabu v crafting menu")]
        [SerializeField] private Image[] tabs;
        [Tooltip("Obrazky ikon tabu v crafting menu")]
        [SerializeField] private Image[] tabsIcon;
        [Tooltip("Obrazky prirazovanych tabu (neaktivni,aktivni)")]
        [SerializeField] private Sprite[] tabsFrame;
        [Tooltip("Obrazky ikon tabu - aktivni")]
        [SerializeField] private Sprite[] tabsIconSelected;
        [Tooltip("Obrazky ikon tabu - neaktivni")]
        [SerializeField] private Sprite[] tabsIconNonSelected;
        [Tooltip("Prostor, kam se budou vkladat polozky")]
        [SerializeField] private RectTransform craftTableTransform;
        [Tooltip("Posunovac v craft menu")]
        [SerializeField] private Scrollbar scrollbar;
        [Tooltip("Obrazek aktivni polozky")]
        [SerializeField] private Sprite itemActive;
        [Tooltip("Obrazek neaktivni polozky")]
        [SerializeField] private Sprite itemInActive;
        [Tooltip("Pocatecni pozice prvni polozky v craft menu")]
        [SerializeField] private Vector2 startPos = new Vector2(0, 0);
        [Tooltip("Mezera mezi polozkami v craft menu")]
        [SerializeField] private float craftItemSpace = 90.0f;

        [Header("Crafting Panel")]
        [Tooltip("Pozice surovin a produktu")]
        [SerializeField] private GameObject[] resourceList;     // 0 - 3 suroviny, 4 - produkt
        [Tooltip("Pozice craftenych polozek")]
        [SerializeField] private GameObject[] productList;
        [Tooltip("Tlacitko na spusteni crafteni")]
        [SerializeField] private Button craftButton;

        #endregion

        #region Variables #####################################################################################

        /// <summary>
        /// Current tab; starts at Favorite in Init and changes only in CraftingMenuClick.
        /// </summary>
        private ECraftingTab selectedIndex;
        /// <summary>
        /// Entry chosen in the list, or null; OnSelectItem compares its combo to decide between
        /// selecting and raising the batch count.
        /// </summary>
        private CCraftingItemComponent selectedItem;

        private List<CCraftingItemComponent> craftingItemList = new List<CCraftingItemComponent>();

        /// <summary>
        /// Resources and product of the selected recipe, copied from CConfigCrafting when an entry
        /// is selected; they keep their values after deselection until the next selection.
        /// </summary>
        private SResource[] craftingBlocks;
        private SProduct craftingProduct;
        /// <summary>
        /// One factor per resource slot, raised together with craftingProductMultiplier and indexed
        /// by resource position, so its four entries match NUM_RESOURCES. Example: a recipe of 3
        /// wood with the multipliers at 2 asks for 6 wood.
        /// </summary>
        private int[] craftingBlocksMultiplier = { 1, 1, 1, 1 };
        private int craftingProductMultiplier = 1;

        /// <summary>
        /// Scratch reference used only while StartCreating walks the queue.
        /// </summary>
        private CCraftingItemWaiting productListItem;

        private CInventoryManager blockManager;
        private CArmorManager armorManager;
        private CChestMenuManager chestManager;

        /// <summary>
        /// Read by CheckCraftComboSource and ShowTooltipHelp to allow table and furnace recipes.
        /// </summary>
        public bool IsNearCraftingTable;
        public bool IsNearFurnace;

        /// <summary>
        /// Set true whenever entries, favorites or the inventory change; ReloadCraftItems returns
        /// early when it is false.
        /// </summary>
        private bool needToReloadGUI = true;

        #endregion


        /// <summary>
        /// Looked up through the controller singleton on each access; its coroutines drive the
        /// crafting timers.
        /// </summary>
        private CPlayerManager playerManager {
            get { return CSingleton<CInGameController>.Instance.playerManager; } }


        #region Startup ###################################################################################

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }


        public void Init()
        {
            // Every resource check reads blockManager, and the queue pays crafted items into it.
            blockManager = CSingleton<CInGameController>.Instance.crossMenu.GetBlockManager();
            armorManager = CSingleton<CInGameController>.Instance.crossMenu.GetArmorManager();
            chestManager = CSingleton<CInGameController>.Instance.chestMenu;

            // No recipe is selected yet, so ResetMultipliers has nothing to reset.
            craftingBlocks = null;

            selectedIndex = ECraftingTab.Favorite;
            selectedItem = null;

            List <ECraftingCombo> items = CConfigCrafting.GetAllItems();
            // Builds one list entry per recipe; afterwards entries are only moved, shown or
            // hidden, never added again here.
            LoadCraftItems(items);
        }

        #endregion


        #region Activation #####################################################################################


        /// <summary>
        /// Aktivace GameObjektu tohoto scriptu. Pokud bylo potreba pridat nebo odebrat nejake polozky v craft menu, tak se provede.
        /// </summary>
        private void OnEnable()
        {
            // Disabled until an entry is selected, since SetFavorite needs selectedItem.
            favoriteButton.interactable = false;
            ReloadCraftMenu();

            // The bottom bar stays hidden while the menu is open and is shown again in OnDisable.
            CSingleton<CInGameController>.Instance.bottomBar.gameObject.SetActive(false);
        }


        private void OnDisable()
        {
            // Closing the menu drops the selection and its multipliers, so reopening starts with
            // an empty panel.
            ResetMultipliers();

            selectedItem = null;
            ClearCraftPanel();

            // The controller singleton may be missing here, so the bottom bar is restored only
            // when it exists.
            if (!CSingleton<CInGameController>.IsNull)
                CSingleton<CInGameController>.Instance.bottomBar.gameObject.SetActive(true);
        }

        #endregion


        #region Crafting Menu #####################################################################################


        private void ResetMultipliers()
        {
            // Only the entries the current recipe can have raised are reset; with no recipe loaded
            // nothing is touched, the product multiplier included.
            if(craftingBlocks != null)
            {
                for(int i = 0; i < craftingBlocks.Length; i++)
                {
                    craftingBlocksMultiplier[i] = 1;
                }

                craftingProductMultiplier = 1;
            }
        }


        /**
         * <summary> Kontrola pozice a obrazku itemu v craft menu </summary>
         */
        private void ReloadCraftMenu()
        {
            // Rebuilding may reorder entries, so the selection is looked up again by its combo; a
            // combo not in the list clears it.
            ReloadCraftItems();

            if (selectedItem != null)
                selectedItem = FindCraftItem(selectedItem.CraftCombo);
        }


        private void ReloadCraftItems()
        {
            if (!needToReloadGUI)
                return;

            // Counts placed entries of both kinds, so it is the slot index of the next entry and,
            // at the end, the total.
            int numActiveItems = 0;
            List<CCraftingItemComponent> inactiveCraftingItems = new List<CCraftingItemComponent>();

            int count = craftingItemList.Count;
            for (int i = 0; i < count; i++)
            {
                CCraftingItemComponent craftingItem = craftingItemList[i];
                // Entries of other tabs are hidden. Entries of this tab are split: those with all
                // resources and, for table or furnace recipes, the player nearby are placed now,
                // and the rest are placed after them.
                if (CConfigCrafting.CheckCraftComboTab(craftingItem.CraftCombo, selectedIndex))
                {
                    // Pokud je item mozne zacraftit a inventory neni preplnena
                    if (CheckCraftItem(craftingItem.CraftCombo) && CheckCraftComboSource(craftingItem.CraftCombo))
                    {
                        craftingItem.transform.GetComponent<Image>().sprite = itemActive;
                        RectTransform rt = (RectTransform)craftingItem.transform;

                        rt.SetParent(craftTableTransform);
                        rt.localScale = CVector3.one;
                        // Example: with craftItemSpace 90, the third craftable entry
                        // (numActiveItems 2) sits 180 below startPos.
                        rt.localPosition = startPos + new Vector2(0, -numActiveItems * craftItemSpace);
                        // Width follows the content area, and offsetMax.x of 0 pins the right edge
                        // to it.
                        rt.sizeDelta = new Vector2(craftTableTransform.rect.width, rt.sizeDelta.y);
                        rt.offsetMax = new Vector2(0, rt.offsetMax.y);

                        craftingItem.SetActive(true, true);
                    }
                    // Pokud nelze zacraftit
                    else
                    {
                        // Kept for the second pass so unavailable recipes end up below every
                        // available one; continue skips the counter, which the second pass raises
                        // instead.
                        inactiveCraftingItems.Add(craftingItem);
                        continue;
                    }

                    numActiveItems++;
                }
                else
                {
                    craftingItem.SetActive(false);
                }
            }

            // Loading of inactive recipes - for better usability
            count = inactiveCraftingItems.Count;
            for (int i = 0; i < count; i++)
            {
                CCraftingItemComponent craftingItem = inactiveCraftingItems[i];
                craftingItem.transform.GetComponent<Image>().sprite = itemInActive;
                RectTransform rt = (RectTransform)craftingItem.transform;

                rt.SetParent(craftTableTransform);
                rt.localScale = CVector3.one;
                rt.localPosition = startPos + new Vector2(0, -numActiveItems * craftItemSpace);
                rt.sizeDelta = new Vector2(craftTableTransform.rect.width, rt.sizeDelta.y);
                rt.offsetMax = new Vector2(0, rt.offsetMax.y);

                craftingItem.SetActive(true, false, 0.3f);
                numActiveItems++;
            }


            // Zmena velikosti sizeDelta v prostoru, aby tam byl potrebny pocet craftItemu
            Vector2 sizeDelta = craftTableTransform.sizeDelta;
            // Content height is one craftItemSpace per shown entry plus the parent's rect.y.
            // Example: 7 entries at 90 give 630 plus that offset.
            sizeDelta.y = numActiveItems * craftItemSpace + craftTableTransform.parent.GetComponent<RectTransform>().rect.y;
            craftTableTransform.sizeDelta = sizeDelta;
        }


      /**
       * <summary> 
       * Vytvoreni itemu v craft menu na zaklade dat z ConfigCrafting.
       * Pokud bude mozne jich vytvorit vic, tak se na zaver vsechny vytvori.
       * </summary>
       */
      private void LoadCraftItems(List<ECraftingCombo> items)
        {
            // Nacteni dostupnych veci pro crafting
            List<ECraftingCombo> blockedCombosList = new List<ECraftingCombo>();
            // Kept in step with blockedCombosList, so index i of both lists belongs to the same
            // recipe.
            List<EBlockType> blockedItemList = new List<EBlockType>();
            foreach (ECraftingCombo itemCombo in items)
            {
                SProduct product;
                // A combo missing from the products map leaves product at its default.
                CConfigCrafting.craftingCombosProducts.TryGetValue(itemCombo, out product);

                // Recipes whose product is None get no entry.
                if (product.product.blockType == EBlockType.None)
                    continue;

                // Recipes the inventory covers at start are created first and the rest appended
                // after them; this sets their order in craftingItemList and so within each group
                // of the menu.
                if (!CheckCraftItem(itemCombo))
                {
                    blockedCombosList.Add(itemCombo);
                    blockedItemList.Add(product.product.blockType);
                }
                else
                {
                    LoadCraftItem(itemCombo, product.product.blockType);
                }
            }

            // Nacteni nedostupnych veci pro crafting na konec
            for (int i = 0; i < blockedCombosList.Count; i++)
            {
                LoadCraftItem(blockedCombosList[i], blockedItemList[i]);
            }
        }
      


        private void LoadCraftItem(ECraftingCombo pItemCombo, EBlockType pItemType)
        {
            // Parented to the content area; ReloadCraftItems sets its real position later.
            GameObject craftItemObj = Instantiate(craftItemPrefab, craftTableTransform.transform);
            CCraftingItemComponent craftItem = craftItemObj.GetComponent<CCraftingItemComponent>();

            craftItemObj.name = "Item" + pItemType;
            craftItemObj.SetActive(true);
            craftItem.Init(pItemCombo, pItemType);
            craftingItemList.Add(craftItem);

            // The new entry still has to be positioned, so the next ReloadCraftMenu must rebuild.
            needToReloadGUI = true;
        }


        /**
         * <summary> Na aktivovane polozce kontroluje, jestli ma dost surovin na vytvoreni </summary>
         */
        private void CheckCraftItems()
        {
            // Only refreshes the look of entries already shown; unlike ReloadCraftItems it does
            // not reorder them or check the crafting source.
            int count = craftingItemList.Count;
            for (int i = 0; i < count; i++)
            {
                CCraftingItemComponent craftingItem = craftingItemList[i];
                if (craftingItem.IsActive)
                {
                    if (CheckCraftItem(craftingItem.CraftCombo))
                    {
                        craftingItem.transform.GetComponent<Image>().sprite = itemActive;
                        craftingItem.SetActive(true, true);
                    }
                    else
                    {
                        craftingItem.transform.GetComponent<Image>().sprite = itemInActive;
                        craftingItem.SetActive(true, false, 0.3f);
                    }
                }
            }
        }


        /**
         * <summary> Kontrola, jestli ma hrac suroviny na vytvoreni </summary>
         * <param name="pCraftCombo"> (ECraftingCombo) Kombinace ke kontrole </param>
         */
        private bool CheckCraftItem(ECraftingCombo pCraftCombo)
        {
            SResource[] blocks;
            CConfigCrafting.craftingCombosResources.TryGetValue(pCraftCombo, out blocks);

            // A combo with no resource list is never craftable.
            if (blocks == null) return false;

            for (int k = 0; k < blocks.Length; k++)
            {
                // Checks a single batch, without the multipliers; the first missing resource fails
                // the recipe.
                if (!blockManager.IsInInventoryAmount(blocks[k].blockType, blocks[k].amount)) return false;
            }
            return true;
        }

        #endregion
        

        #region Crafting Panel #####################################################################################



        /**
         * <summary> Nastaveni polozek pro aktualne vybranou polozku </summary>
         */
        private void ReloadCraftPanel()
        {
            // Reached when the selected combo has no resource list, since TryGetValue then sets
            // craftingBlocks to null.
            if (craftingBlocks == null)
            {
                ClearCraftPanel();
                Debug.LogWarning("Craft produkt neni v dictionary!");
                return;
            }

            CItemSource itemSource;
            for (int i = 0; i < craftingBlocks.Length; i++)
            {
                itemSource = resourceList[i].GetComponent<CItemSource>();
                // Shows the total for the current batch count. Example: 2 iron with multiplier 3
                // shows 6.
                itemSource.SetResource(craftingBlocks[i].blockType, craftingBlocks[i].amount * craftingBlocksMultiplier[i]);
            }
            // Clears the slots the recipe does not use, from its length up to slot 3.
            ResetResources(craftingBlocks.Length);

            itemSource = resourceList[PRODUCT_POS].GetComponent<CItemSource>();
            // The product count scales too: a product of 4 with multiplier 3 shows 12.
            itemSource.SetResource(craftingProduct.product.blockType, craftingProduct.product.amount * craftingProductMultiplier);
        }


        private void ResetResources(int pIndex = 0)
        {
            CItemSource itemSource;
            for (int i = pIndex; i < NUM_RESOURCES; i++)
            {
                itemSource = resourceList[i].GetComponent<CItemSource>();
                itemSource.ResetResource();
            }
        }


        private void AddCraftProduct(ECraftingCombo pCraftCombo)
        {
            SProduct product;
            SResource[] resources;

            // Called with the selected combo, so resources has the same length as craftingBlocks,
            // which CheckNeedResources reads.
            CConfigCrafting.craftingCombosResources.TryGetValue(pCraftCombo, out resources);
            CConfigCrafting.craftingCombosProducts.TryGetValue(pCraftCombo, out product);

            if(resources != null)
            {
                for (int i = 0; i < resources.Length; i++)
                {
                    // All multipliers rise by one first, then the inventory is checked against the
                    // raised totals, and on failure they drop back. Example: a recipe of 2 wood
                    // with 5 wood held goes from 1 to 2 (needs 4) but not to 3 (needs 6).
                    craftingBlocksMultiplier[i]++;
                }
                craftingProductMultiplier++;

                if(!CheckNeedResources())
                {
                    for (int i = 0; i < resources.Length; i++)
                    {
                        craftingBlocksMultiplier[i]--;
                    }
                    craftingProductMultiplier--;
                }
                else
                {
                    // The panel is redrawn only when the raise stands.
                    ReloadCraftPanel();
                }
            }
            else
            {
                Debug.LogWarning("Produkt neni v dictionary, ikdyz by mel byt");
            }
        }


        private void ClearCraftPanel()
        {
            CItemSource itemSource;
            // Clears every slot in resourceList, the product slot included.
            for (int i = 0; i < resourceList.Length; i++)
            {
                itemSource = resourceList[i].GetComponent<CItemSource>();
                itemSource.ResetResource();
            }

            itemSource = resourceList[PRODUCT_POS].GetComponent<CItemSource>();
            itemSource.ResetResource();
        }

        #endregion

        
        #region Crafting Button #####################################################################################

        public void CraftingButtonClick()
        {
            // Unity's bool conversion of the component is false both for null and for a destroyed
            // object.
            if (selectedItem)
            {
                // Rechecked because the inventory may have changed since the button was enabled.
                if (!CheckNeedResources())
                {
                    return;
                }

                // Sends an analytics event labelled with the selected item's type before the queue
                // is touched.
                CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(
                    new EventHitBuilder().SetEventCategory("Game").SetEventAction("Crafting Started").SetEventLabel(selectedItem.Type.ToString()).SetEventValue(0));

                // Uses craftingBlocks, craftingProduct and the multipliers of the current
                // selection, so it has to run before the selection is cleared.
                StartCreating(selectedItem.CraftCombo);

                needToReloadGUI = true;
                // Resources were removed, so the entries are re-sorted by what is still craftable.
                ReloadCraftMenu();

                // Multipliers stay as they are; OnSelectItem resets them on the next pick because
                // selectedItem is null then.
                selectedItem = null;
                favoriteButton.interactable = false;

                CheckCraftButton();
                ClearCraftPanel();
            }
        }


        private bool CheckNeedResources()
        {
            // Precondition: craftingBlocks is not null. Each resource must be held at amount times
            // its multiplier; the product multiplier plays no part.
            for (int i = 0; i < craftingBlocks.Length; i++)
            {
                if (!blockManager.IsInInventoryAmount(craftingBlocks[i].blockType, craftingBlocks[i].amount * craftingBlocksMultiplier[i]))
                {
                    return false;
                }
            }

            return true;
        }


        private CCraftingItemComponent FindCraftItem(ECraftingCombo pCraftCombo)
        {
            // Linear search; returns the first entry with that combo, or null.
            for (int i = 0; i < craftingItemList.Count; i++)
            {
                if (craftingItemList[i].CraftCombo == pCraftCombo)
                    return craftingItemList[i];
            }

            return null;
        }

        #endregion




        #region Crafting #####################################################################################


        private void StartCreating(ECraftingCombo pCraftCombo)
        {
            // Takes the first slot that is free or already making the same product, so a later
            // slot with the same product is not reached if an earlier one is free. When all six
            // hold other products, nothing is chosen and no resources are removed.
            for (int i = 0; i < NUM_WAITLIST; i++)
            {
                productListItem = productList[i].GetComponent<CCraftingItemWaiting>();

                // Compares by product type only, so equal products merge into one slot whichever
                // recipe made them.
                bool isSameWaitItem = productListItem.ProductType == craftingProduct.product.blockType;

                // Pokud je prvek volny nebo stejny s nove vytvorenym
                if (!productListItem.IsSetTimer() || isSameWaitItem)
                {
                    // Zmensovani ingredienci ve vybranych blocich
                    for (int k = 0; k < craftingBlocks.Length; k++)
                    {
                        // Resource entries of type None are skipped.
                        if (craftingBlocks[k].blockType != EBlockType.None)
                        {
                            // The whole batch is paid at once: amount times the slot's multiplier.
                            blockManager.RemoveItem(craftingBlocks[k].blockType, (craftingBlocks[k].amount * craftingBlocksMultiplier[k]));
                        }
                    }

                    // Pokud je stejny s nove vytvorenym itemem
                    if (isSameWaitItem)
                    {
                        // Merging adds the new batch count to the slot's remaining pieces and
                        // keeps its running timer.
                        productListItem.AddMultiplier(craftingProductMultiplier);
                    }
                    else
                    {
                        productListItem.SetParams(pCraftCombo, craftingProduct, craftingProductMultiplier);

                        // Pokud je prvni itemem ve waitListu
                        if (i == 0)
                        {
                            // Only slot 0 gets a timer, and a product placed further down waits
                            // until CheckWaitList moves it to the front. The coroutine runs on the
                            // player manager, not on this menu, and OnItemCrafted handles the menu
                            // being disabled.
                            Coroutine corRoutine = playerManager.StartCoroutine(CraftingCoroutine(craftingProduct.produceTime));
                            productListItem.SetTimer(corRoutine);
                        }
                    }

                    // Ukonceni cyklu po zpracovani aktualniho itemu
                    break;
                }
            }
        }


        #endregion


        #region CraftingCoroutine #####################################################################################


        /// <summary>
        /// Metoda, ktera pocka pocet vterin a zavola OnItemCrafted().
        /// </summary>
        /// <param name="pTime">Cas v sekundach</param>
        private IEnumerator CraftingCoroutine(float pTime)
        {
            yield return new WaitForSeconds(pTime);
            OnItemCrafted();
        }


        private void OnItemCrafted()
        {
            CCraftingItemWaiting waitItem = null;
            // Hledani itemu, ktery je k dispozici
            int itemId = -1;
            // Takes the first slot whose timer reports done; itemId keeps its index for
            // CheckWaitList.
            for (int i = 0; i < NUM_WAITLIST; i++)
            {
                waitItem = productList[i].GetComponent<CCraftingItemWaiting>();
                if (waitItem.IsTimerDone())
                {
                    itemId = i;
                    break;
                }
            }

            if (waitItem == null)
                return;

            // Each finished timer pays out the slot's Amount of the product: to the pick-up
            // notice, to the inventory and, for armor, to the armor manager.
            CSingleton<CInGameController>.Instance.uItemPickedManager.PickedItem(waitItem.ProductType, waitItem.Amount);
            blockManager.AddItem(waitItem.ProductType, waitItem.Amount, false);

            if (CConfigBlocks.GetBlockCategory(waitItem.ProductType) == EBlockCategory.Armor)
                armorManager.AddItem(waitItem.ProductType);

            playerManager.audioHandle.PlaySound(EPlayerSound.CraftingComplete);
            
            // Pokud se jeste vyrabi dalsi kousky
            if (waitItem.GetMultiplier() > 1)
            {
                Coroutine corRoutine = playerManager.StartCoroutine(CraftingCoroutine(waitItem.ProduceTime));
                waitItem.SubMultiplier();

                SProduct product;
                CConfigCrafting.craftingCombosProducts.TryGetValue(waitItem.CraftCombo, out product);

                waitItem.SetTimer(corRoutine);
            }
            else
            {
                // After the last piece the slot is emptied and the slots behind it move up.
                waitItem.ResetTimer();
                CheckWaitList(itemId);
            }

            needToReloadGUI = true;

            // When the menu is hidden, only the visible inventory, armor and chest views are
            // refreshed; the crafting list is rebuilt on the next OnEnable because needToReloadGUI
            // is set.
            if (!this.isActiveAndEnabled)
            { 
                if (blockManager.isActiveAndEnabled) blockManager.ReloadGUI(true);
                if (armorManager.isActiveAndEnabled) armorManager.ReloadGUI(true);
                if (chestManager.isActiveAndEnabled) chestManager.ReloadGUI();
            } else
            {
                ReloadCraftMenu();
                CheckCraftButton();
            }
        }


        private void CheckWaitList(int pId)
        {
            // Shifts each slot from pId+1 onward one place forward and stops at the first empty
            // one. Example: slots 0 to 2 filled and slot 0 finished: 1 moves to 0, 2 moves to 1,
            // and the empty slot 3 ends the loop.
            for (int i = pId; i < NUM_WAITLIST - 1; i++)
            {
                if (!MoveItem(i, i + 1)) break;

                // Kontrola prvni pozice pro spusteni coroutiny
                if (i == 0)
                {
                    // Only an item moved into slot 0 gets a new timer, so cancelling a later slot
                    // leaves the running timer alone.
                    CCraftingItemWaiting waitItem = productList[i].GetComponent<CCraftingItemWaiting>();
                    Coroutine corRoutine = playerManager.StartCoroutine(CraftingCoroutine(waitItem.ProduceTime));
                    waitItem.SetTimer(corRoutine);
                }
            }
        }


        /// <summary>
        /// Presouvani itemu v waitListu za sebe.
        /// </summary>
        /// <param name="pId1">Destinace</param>
        /// <param name="pId2">Presouvany item</param>
        /// <returns>Jestli byl item presunut</returns>
        private bool MoveItem(int pId1, int pId2)
        {
            CCraftingItemWaiting waitItem1 = productList[pId1].GetComponent<CCraftingItemWaiting>();
            CCraftingItemWaiting waitItem2 = productList[pId2].GetComponent<CCraftingItemWaiting>();

            // An empty source ends the shift; otherwise its data is copied into the destination
            // and ResetTimer(false) is called on the source.
            if (waitItem2.IsSetTimer())
            {
                waitItem1.SetItem(waitItem2);
                waitItem2.ResetTimer(false);
                return true;
            }

            return false;
        }


        #endregion

        
        #region Button choice and crafting #####################################################################################


        /// <summary>
        /// Kdyz je kliknuto na polozku v crafting menu. Nastavi se promenna, ktera obsahuje kolik surovin je potreba k vytvoreni polozky
        /// a take se rozsviti prislusny item v panelu do craft panelu, kde je mozno vytvorit vice (tolik co ma hrac v inventari).
        /// 
        /// Kdyz je kliknuto na zaraditelny item v panelu, zacrafti se dalsi polozka, pokud je to mozne. Pozice aktivniho itemu se posune o +1.
        /// </summary>
        public void OnSelectItem(CCraftingItemComponent pItem)
        {
            // On the Favorite tab the button removes a favorite, so it is always usable; on other
            // tabs it is usable only for items not yet favorite.
            if(selectedIndex == ECraftingTab.Favorite)
            {
                favoriteButton.interactable = true;
            }
            else
            {
                favoriteButton.interactable = !pItem.IsFavorite;
            }

            // A new or different entry is selected here; clicking the selected entry again raises
            // its batch count instead.
            if(selectedItem == null || (selectedItem != null && pItem.CraftCombo != selectedItem.CraftCombo))
            {
                // Runs before craftingBlocks is replaced, so it resets exactly the multipliers the
                // old recipe could have raised.
                ResetMultipliers();

                CConfigCrafting.craftingCombosResources.TryGetValue(pItem.CraftCombo, out craftingBlocks);
                CConfigCrafting.craftingCombosProducts.TryGetValue(pItem.CraftCombo, out craftingProduct);

                selectedItem = pItem;

                ReloadCraftPanel();

                // An entry that is not craftable gets a tooltip saying why.
                if(!selectedItem.IsActive)
                {
                    ShowTooltipHelp();
                }
            }
            else if(selectedItem.IsActive)
            {
                // Only for a craftable selection; clicks on a faded one change nothing but the
                // button state.
                AddCraftProduct(pItem.CraftCombo);
            }

            CheckCraftButton();
        }
        

        private void CheckCraftButton()
        {
            // Enabled only for a craftable selection whose current batch, multipliers included, is
            // still covered.
            if(selectedItem != null)
            {
                craftButton.interactable = selectedItem.IsActive;

                if(craftButton.interactable && !CheckNeedResources())
                {
                    craftButton.interactable = false;
                }
            }
            else
            {
                craftButton.interactable = false;
            }
        }


        /// <summary> Funkce, ktera zobrazi krátkou nápovědu k méně používaným položkám </summary>
        private void ShowTooltipHelp()
        {
            // Distance from the required table or furnace is reported first; the missing-resources
            // tooltip shows only when the player is near it or the recipe needs neither.
            switch (CConfigCrafting.GetComboSource(selectedItem.CraftCombo))
            {
                default:
                    break;
                case ECraftingSource.CraftingTable:
                    if (!IsNearCraftingTable)
                    {
                        CSingleton<CInGameController>.Instance.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.AwayFromCraftingTable"), 2.0f);
                        return;
                    }
                    break;

                case ECraftingSource.Furnace:
                    if (!IsNearFurnace)
                    {
                        CSingleton<CInGameController>.Instance.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.AwayFromFurnace"), 2.0f);
                        return;
                    }
                    break;
            }

            CSingleton<CInGameController>.Instance.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.NotEnoughResources"), 2.0f);
        }


        /// <summary>
        /// Po kliknuti na item v panelu nastavi promennou selectedIndex na tab, ktery se nazvyva.
        /// </summary>
        /// <param name="tabIndex">Cislo tabu, ktery se aktivoval</param>
        public void CraftingMenuClick(int tabIndex)
        {
            // Clicking the current tab does nothing. tabIndex must be a valid index into tabs,
            // tabsIcon and both icon arrays and must match an ECraftingTab value.
            if(tabIndex != (int)selectedIndex)
            {
                favoriteButton.interactable = false;
                // Switching tabs drops the selection, its multipliers and the panel contents.
                ResetCraftPanel();
                scrollbar.value = 1;

                // The old tab's frame and icon are switched off before selectedIndex moves, so
                // both updates use the right index.
                tabs[(int)selectedIndex].sprite = tabsFrame[0];                 // Vypnuti stareho tabu
                tabs[tabIndex].sprite = tabsFrame[1];                           // Zapnuti noveho tabu
                tabsIcon[(int)selectedIndex].sprite = tabsIconNonSelected[(int)selectedIndex];
                tabsIcon[tabIndex].sprite = tabsIconSelected[tabIndex];

                selectedIndex = (ECraftingTab)tabIndex;

                // Zmena obrazku hvezdicky - je-li to spravny tab, nebo ne
                if (selectedIndex == ECraftingTab.Favorite)
                {
                    favoriteImage.sprite = tabsIconNonSelected[ICON_STAR];
                }
                else
                {
                    favoriteImage.sprite = tabsIconSelected[ICON_STAR];
                }

                needToReloadGUI = true;
                // Lays out the new tab's entries at once.
                ReloadCraftMenu();
            }
        }


        private void ResetCraftPanel()
        {
            ResetMultipliers();
            ClearCraftPanel();

            selectedItem = null;

            CheckCraftButton();
        }


        /// <summary>
        /// Zruseni vraceni itemu.
        /// </summary>
        public void CraftingItemWaitClick(int pId)
        {
            
            // pId is the clicked queue slot. Its resources are paid back at amount times its
            // current multiplier, which SubMultiplier lowers after each finished piece. Example: 2
            // wood per piece with a multiplier of 3 returns 6 wood.
            CCraftingItemWaiting waitItem = productList[pId].GetComponent<CCraftingItemWaiting>();

            // Vraceni surovin
            SResource[] blocks;
            CConfigCrafting.craftingCombosResources.TryGetValue(waitItem.CraftCombo, out blocks);

            if(blocks != null)
            {
                for (int i = 0; i < blocks.Length; i++)
                {
                    if (blocks[i].blockType != EBlockType.None)
                    {
                        blockManager.AddItem(blocks[i].blockType, blocks[i].amount * waitItem.GetMultiplier());
                    }
                }
            }

            waitItem.ResetTimer();
            // The slots behind move up; if slot 0 was cancelled, the item moved into it gets a new
            // timer.
            CheckWaitList(pId);

            // Check crafting list
            CheckCraftItems();
            // Refunds may make more recipes craftable, so the shown entries and the button are
            // refreshed.
            CheckCraftButton();
        }

        #endregion

        
        /// <summary>
        /// Metoda provedena po stisknuti tlacitka v crafting menu (favourites)
        /// </summary>
        public void SetFavorite()
        {
            // selectedItem must be set. On the Favorite tab the button removes the favorite; on
            // any other tab it adds it.
            CConfigCrafting.SetCraftComboFavorite(selectedItem.CraftCombo, selectedIndex != ECraftingTab.Favorite);

            needToReloadGUI = true;

            if (selectedIndex == ECraftingTab.Favorite)
            {
                // The list is rebuilt at once only on the Favorite tab; other tabs pick up the
                // change on their next reload.
                ReloadCraftMenu();
            }

            // The item stays selected, but the button is disabled until the next selection.
            selectedItem.IsFavorite = selectedIndex != ECraftingTab.Favorite;
            favoriteButton.interactable = false;
        }


        // Funkce pro kontrolu, zda dana metoda crafceni je aktivni (Crafting Table, Furnace)
        private bool CheckCraftComboSource(ECraftingCombo pCombo)
        {
            // Recipes with any other source are always allowed.
            switch (CConfigCrafting.GetComboSource(pCombo))
            {
                case ECraftingSource.CraftingTable:
                    return IsNearCraftingTable;

                case ECraftingSource.Furnace:
                    return IsNearFurnace;

                default:
                    break;
            }

            return true;
        }


        public void ResetCraftingItems()
        {
            // Refunds and empties every queue slot without shifting the queue or starting timers.
            for (int i = 0; i < productList.Length; i++)
            {
                CCraftingItemWaiting waitItem = productList[i].GetComponent<CCraftingItemWaiting>();
                // Vraceni surovin
                SResource[] blocks;
                CConfigCrafting.craftingCombosResources.TryGetValue(waitItem.CraftCombo, out blocks);

                if (blocks != null)
                {
                    for (int j = 0; j < blocks.Length; j++)
                    {
                        if (blocks[j].blockType != EBlockType.None)
                        {
                            blockManager.AddItem(blocks[j].blockType, blocks[j].amount * waitItem.GetMultiplier());
                        }
                    }
                }
                waitItem.ResetTimer();
            }
        }
    }
}
