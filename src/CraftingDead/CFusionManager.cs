/*
 * Runs the furnace fusion screen. Init builds one list entry per fusible item and per energy item
 * from CConfigFusion, and ReloadFusionItems lays them out for the current tab. Selecting entries
 * fills a three-slot panel (resource, energy, product) that shares the fusionResource,
 * fusionEnergyResource, fusionProduct and multiplier fields. The fusion button takes inventory
 * into the six-slot productList queue. Only slot 0 runs a timer, a coroutine on the player
 * manager; when it ends, OnItemMelted adds the product and either repeats the slot or shifts the
 * queue forward. Init must run before the first OnEnable, because OnEnable uses inGameController
 * and the lists that Init creates.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Coordinates the item list, the fusion panel and the wait queue; the other components call
    /// back into it through the public methods.
    /// </summary>
    public class CFusionManager : CMonoBehaviour
    {
        #region components

        // Prefab spojene polozky
        [Tooltip("Prefab polozky, kterou lze tavit")]
        [SerializeField]
        private GameObject fusionItemPrefab;

        #region FusionMenu

        [Header ("Fusion Menu")]
        // ohraniceni tabu v fusion menu
        [Tooltip("Obrazky ohraniceni tabu v fusion menu")]
        [SerializeField]
        private Image[] tabs;
        // ikona tabu v fusion menu
        [Tooltip("Obrazky ikon tabu v fusion menu")]
        [SerializeField]
        private Image[] tabsIcon;
        // sprity pro neaktivni a aktivni ohraniceni tabu
        [Tooltip("Obrazky prirazovanych tabu (neaktivni,aktivni)")]
        [SerializeField]
        private Sprite[] tabsFrame;
        // sprity pro selected ikonu tabu
        [Tooltip("Obrazky ikon tabu - aktivni")]
        [SerializeField]
        private Sprite[] tabsIconSelected;
        // sprity pro non selected ikonu tabu
        [Tooltip("Obrazky ikon tabu - neaktivni")]
        [SerializeField]
        private Sprite[] tabsIconNonSelected;

        // transformace tabulky co drzi prvky
        [Tooltip("Prostor, kam se budou vkladat polozky")]
        [SerializeField]
        private RectTransform fusionTableTransform;

        // Reference na posunovac polozek v menu
        [Tooltip("Posunovac v fusion menu")]
        [SerializeField]
        private Scrollbar scrollbar;
        // pozadi fusionItemBaru pokud je aktivni
        [Tooltip("Obrazek aktivni polozky")]
        [SerializeField]
        private Sprite itemActive;
        // pozadi fusionItemBaru pokud neni aktivni
        [Tooltip("Obrazek neaktivni polozky")]
        [SerializeField]
        private Sprite itemInActive;

        #endregion FusionMenu

        #region FusionPanel

        [Header("Fusion Panel")]
        // Reference na objekt suroviny
        [Tooltip("Reference na objekt suroviny")]
        [SerializeField]
        private GameObject sourceGO;
        // Reference na objekt energie
        [Tooltip("Reference na objekt energie")]
        [SerializeField]
        private GameObject energyGO;
        // Reference na objekt produktu
        [Tooltip("Reference na objekt produktu")]
        [SerializeField]
        private GameObject productGO;
        // Reference na text potrebne energie
        [Tooltip("Reference na text potrebne energie")]
        [SerializeField]
        private Text energyNeededText;

        // Reference na UI prvky produktu
        [Tooltip("Pozice tavenych polozek")]
        [SerializeField]
        private GameObject[] productList;

        // Reference na buton fusion
        [Tooltip("Tlacitko na spusteni taveni")]
        [SerializeField]
        private Button fusionButton;
        #endregion FusionPanel
        #endregion components

        #region variables

        /// <summary>
        /// Size of the wait queue; every loop over productList uses it, so productList needs at
        /// least six entries that each carry a CFusionItemWaiting.
        /// </summary>
        private const int NUM_WAITLIST = 6;
        /// <summary>
        /// Non-energy entries whose type is also a key of CConfigFusion.fusionEnergy;
        /// FusionMenuClick switches their shown info whenever the tab changes.
        /// </summary>
        private List<CFusionItemComponent> multipleStateItems;

        // zobrazuj vecи kategorie suroviny nebo energie
        private EFusionTab selectedIndex;
        // inventarova polozka co se ma zobrazit v UI
        private List<CFusionItemComponent> fusionItemList;
        // Reference na aktualni vybranou inventarni polozku
        private CFusionItemComponent selectedItem;
        // info o tom jestli je vybrana polozka aktivni
        private bool selectedItemActive = false;
        // reference na aktualni vlastnosti produktu
        private SResource fusionResource;
        // reference na aktualni enegie produktu
        private SResource fusionEnergyResource;
        /// <summary>
        /// Energy units one product needs, read from fusionCombosEnergy when a resource item is
        /// selected; the requirement is this times fusionProductMultiplier.
        /// </summary>
        private int fusionEnergy = 0;
        // pocatecni multiplikator suroviny a produktu
        private int fusionEnergyMultiplier = 1;
        /// <summary>
        /// Number of resource batches; the resource cost is fusionResource.amount times this.
        /// AddFusionProduct raises it together with fusionProductMultiplier, so the two stay equal.
        /// </summary>
        private int fusionMultiplier = 1;
        /// <summary>
        /// Number of products queued by one fusion; it scales both the product amount and the
        /// energy requirement.
        /// </summary>
        private int fusionProductMultiplier = 1;
        // reference na aktualni produkt
        private SProduct fusionProduct;
        // reference na prvek co se provadi
        private CFusionItemWaiting productListItem;
        // reference na inventar menu
        private CInventoryManager blockManager;
        /// <summary>
        /// Read by the layout and tooltip code; no entry is treated as usable while this is false.
        /// </summary>
        public bool IsNearFurnace = false;
        // startovaci pozice a mezera v tabulce
        [Tooltip("Pocatecni pozice prvni polozky v fusion menu")]
        [SerializeField]
        private Vector2 startPos = new Vector2(0f, 0f);
        /// <summary>
        /// Vertical distance between rows; row n sits at startPos.y - n * itemSpace.
        /// </summary>
        [Tooltip("Mezera mezi polozkami v fusion menu")]
        [SerializeField] 
        private float itemSpace = 90f;
        // reference na ingame controller
        private CInGameController inGameController;

        /// <summary>
        /// Set by LoadFusionItem, FusionMenuClick and OnItemMelted; ReloadFusionItems does nothing
        /// while it is false.
        /// </summary>
        private bool needToReloadGUI = true;

        #endregion variables

        #region poperties

        /// <summary>
        /// Fusion coroutines run on this object instead of on the menu, so hiding the fusion menu
        /// does not tie the timers to the menu's own active state.
        /// </summary>
        private CPlayerManager playerManager { get { return CSingleton<CInGameController>.Instance.playerManager; } }

        #endregion poperties

        #region unityFuntion

        private void Awake()
        {
            // check public properties of component are setted
            CAssert.AutoCheck<CFusionManager>(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
        }

        #endregion

        #region CalledBy CInGameController

        /// <summary>
        /// Call order matters: the lists and blockManager must exist before LoadFusionItems,
        /// because it checks inventory and fills the lists.
        /// </summary>
        public void Init()
        {
            multipleStateItems = new List<CFusionItemComponent>();
            fusionItemList = new List<CFusionItemComponent>();
            inGameController = CSingleton<CInGameController>.Instance;
            blockManager = inGameController.crossMenu.GetBlockManager();

            // EBlockType.None marks an empty slot everywhere in this class; ResetMultipliers,
            // ReloadFusionPanel and StartCreating branch on it.
            fusionResource.blockType = EBlockType.None;
            fusionEnergyResource.blockType = EBlockType.None;

            selectedIndex = EFusionTab.Resource;
            selectedItem = null;

            // Resource items go in first, so an energy type that is also fusible keeps its
            // resource-item entry.
            List<EBlockType> items = CConfigFusion.GetAllItems();
            LoadFusionItems(items);

            List<EBlockType> energies = CConfigFusion.GetAllEnergies();
            // The item list is passed along so energies already loaded as items are skipped and no
            // type gets two entries.
            LoadEnergyItems(items, energies);
        }

        #endregion Init

        #region Called by Unity

        /// <summary>
        /// Each time the menu opens, the multipliers drop back to one batch, the list is laid out
        /// for the current inventory, and the bottom bar is hidden until OnDisable.
        /// </summary>
        private void OnEnable()
        {
            ResetMultipliers();
            ReloadFusionMenu();
            CheckFusionButton();
            inGameController.bottomBar.gameObject.SetActive(false);
        }

        /// <summary>
        /// Closing drops the selection and clears every panel slot, including the energy type.
        /// </summary>
        private void OnDisable()
        {
            ResetMultipliers();

            selectedItem = null;
            ClearFusionPanel(true);

            // The singleton can already be gone while the scene is torn down, so the bottom bar is
            // restored only while it still exists.
            if (!CSingleton<CInGameController>.IsNull)
            {
                inGameController.bottomBar.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// With pResetEnergy false, the chosen energy type stays in the panel with amount 0, so the
        /// next selection reuses it and RecomputeEnergy fills in its amount.
        /// </summary>
        private void ClearFusionPanel(bool pResetEnergy = true)
        {
            CItemSource itemSource = sourceGO.GetComponent<CItemSource>();
            itemSource.ResetResource();
            fusionResource.blockType = EBlockType.None;

            if (pResetEnergy)
            {
                itemSource = energyGO.GetComponent<CItemSource>();
                itemSource.ResetResource();
                fusionEnergyResource.blockType = EBlockType.None;
            }
            else
            {
                fusionEnergyResource.amount = 0;
                itemSource = energyGO.GetComponent<CItemSource>();
                itemSource.SetResource(fusionEnergyResource.blockType, 0);
            }
            
            itemSource = productGO.GetComponent<CItemSource>();
            itemSource.ResetResource();
            // With the product cleared, a following ResetMultipliers call does nothing, so callers
            // reset the multipliers before they call this.
            fusionProduct.product.blockType = EBlockType.None;

            // Same "provided/needed" layout that ReloadFusionPanel writes.
            energyNeededText.text = "0/0";
        }

        #endregion  Called by Unity

        #region FusionMenu

        /// <summary>
        /// Builds entries in two passes. Types with no product combo are skipped, types the
        /// inventory can fuse now come first, and the rest follow in their original order. For
        /// example, A (no product), B (too little resource), C (enough) gives the order C, B.
        /// </summary>
        private void LoadFusionItems(List<EBlockType> items)
        {
            List<EBlockType> latterItems = new List<EBlockType>();
            for (int i = 0; i < items.Count; i++)
            {
                SProduct product;
                CConfigFusion.fusionCombosProduct.TryGetValue(items[i], out product);
                if (product.product.blockType == EBlockType.None)
                {
                    continue;
                }

                if (!CheckFusionItem(items[i]))
                {
                    latterItems.Add(items[i]);
                }
                else
                {
                    LoadFusionItem(items[i], false);
                }
            }

            for (int i = 0; i < latterItems.Count; i++)
            {
                LoadFusionItem(latterItems[i], false);
            }
        }

        /// <summary>
        /// Adds one energy-mode entry per energy type that is neither None nor already among the
        /// resource items.
        /// </summary>
        private void LoadEnergyItems(List<EBlockType> pItems, List<EBlockType> pEnergies)
        {
            foreach (EBlockType energy in pEnergies)
            {
                if (energy == EBlockType.None)
                {
                    continue;
                }

                if (!pItems.Contains(energy))
                {
                    LoadFusionItem(energy, true);
                }
            }
        }

        /// <summary>
        /// The new instance has no parent yet; ReloadFusionItems parents it to fusionTableTransform
        /// and places it.
        /// </summary>
        private void LoadFusionItem(EBlockType pFusionItem, bool pIsEnergyItem = false)
        {
            GameObject newItem = Instantiate(fusionItemPrefab);
            CFusionItemComponent item = newItem.GetComponent<CFusionItemComponent>();
            newItem.name = "Item" + pFusionItem;
            newItem.SetActive(true);
            item.Init(pFusionItem, pIsEnergyItem);
            fusionItemList.Add(item);

            // Entries that are both a fusible item and an energy source go on the list whose info
            // FusionMenuClick switches.
            if (!pIsEnergyItem && CConfigFusion.fusionEnergy.ContainsKey(pFusionItem))
            {
                multipleStateItems.Add(item);
            }

            needToReloadGUI = true;
        }

        /// <summary>
        /// Only acts while a product is selected. fusionEnergyMultiplier is left alone because it
        /// belongs to the chosen energy type, not to the batch count.
        /// </summary>
        private void ResetMultipliers()
        {
            if (fusionProduct.product.blockType != EBlockType.None)
            {
                fusionMultiplier = 1;
                fusionProductMultiplier = 1;
                fusionEnergy = 0;
                fusionEnergyResource.amount = 0;
            }
        }

        /// <summary>
        /// After the layout, selectedItem is looked up again by type, so it points at the
        /// fusionItemList entry of that type, or is null if none exists.
        /// </summary>
        private void ReloadFusionMenu()
        {
            ReloadFusionItems();

            if (selectedItem != null)
            {
                selectedItem = FindFusionItem(selectedItem.Type);
            }
        }

        /// <summary>
        /// Linear search; returns the first entry whose Type matches, or null.
        /// </summary>
        private CFusionItemComponent FindFusionItem(EBlockType pFusionItem)
        {
            for (int i = 0; i < fusionItemList.Count; i++)
            {
                if (fusionItemList[i].Type == pFusionItem)
                {
                    return fusionItemList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Lays out the current tab. Entries that pass CheckFusionItem while IsNearFurnace get the
        /// active sprite and the top rows. Other entries of the tab follow with the inactive
        /// sprite, and entries of the other tab are hidden. For example, with two usable and one
        /// unusable entry and itemSpace 90, the rows sit at y offsets 0, -90 and -180.
        /// </summary>
        private void ReloadFusionItems()
        {

            if (!needToReloadGUI)
            {
                return;
            }

            int itemIndex = 0;
            List<CFusionItemComponent> nonActiveItemList = new List<CFusionItemComponent>();

            // Set correct frame sprite and move items to proper position
            for (int i = 0; i < fusionItemList.Count; i++)
            {
                CFusionItemComponent item = fusionItemList[i];

                if (CConfigFusion.CheckFusionItemTab(item.Type, selectedIndex))
                {
                    // An entry counts as usable only when the inventory allows it and the player
                    // is near the furnace.
                    if (CheckFusionItem(item.Type, selectedIndex) && IsNearFurnace)
                    {
                        // its active
                        item.transform.GetComponent<Image>().sprite = itemActive;
                        RectTransform trans = (RectTransform)item.transform;
                        trans.SetParent(fusionTableTransform);
                        trans.localScale = CVector3.one;
                        // Row index times itemSpace going downward; the third placed row
                        // (itemIndex 2) lands at startPos.y - 180.
                        trans.localPosition = startPos + new Vector2(0, -itemIndex * itemSpace);
                        // The row is stretched to the table width, and offsetMax.x is set to 0 so
                        // the right edge lines up with the table.
                        trans.sizeDelta = new Vector2(fusionTableTransform.rect.width, trans.sizeDelta.y);
                        trans.offsetMax = new Vector2(0, trans.offsetMax.y);
                        item.SetActive(true, true);
                    }
                    else
                    {
                        nonActiveItemList.Add(item);
                        // The continue skips itemIndex++, so deferred entries take the indices
                        // after every usable row.
                        continue;
                    }
                    itemIndex++;
                    
                }
                else
                {
                    // Deactivate item
                    item.SetActive(false, false, 1f);
                }
            }

            // Move other items to bottom
            for (int i = 0; i < nonActiveItemList.Count; i++)
            {
                CFusionItemComponent item = nonActiveItemList[i];
                item.transform.GetComponent<Image>().sprite = itemInActive;
                RectTransform trans = (RectTransform)item.transform;
                trans.SetParent(fusionTableTransform);
                trans.localScale = CVector3.one;
                trans.localPosition = startPos + new Vector2(0, -itemIndex * itemSpace);
                trans.sizeDelta = new Vector2(fusionTableTransform.rect.width, trans.sizeDelta.y);
                trans.offsetMax = new Vector2(0, trans.offsetMax.y);
                item.SetActive(true, false, 0.3f);
                itemIndex++;
            }

            // Resize table to fit all items
            Vector3 tableSize = fusionTableTransform.sizeDelta;
            // The table height is the row count times itemSpace plus the parent's rect.y, so the
            // scrollbar covers exactly the placed rows.
            tableSize.y = itemIndex * itemSpace + ((RectTransform)fusionTableTransform.parent).rect.y;
            fusionTableTransform.sizeDelta = tableSize;
        }

        /// <summary>
        /// On the Resource tab, the type needs a resource combo and the inventory must hold that
        /// combo's amount of its block type. On the Energy tab, the type needs a fusionEnergy entry
        /// and the inventory must hold any amount of it. Anything else returns false.
        /// </summary>
        private bool CheckFusionItem( EBlockType pFusionItem, EFusionTab pFusionTab = EFusionTab.Resource)
        {
            if (pFusionTab == EFusionTab.Resource)
            {
                SResource resource;
                bool found = CConfigFusion.fusionCombosResource.TryGetValue(pFusionItem, out resource);
                if (found && blockManager.IsInInventoryAmount(resource.blockType, resource.amount))
                {
                    return true;
                }
            }
            else
            {
                bool isItem = CConfigFusion.fusionEnergy.ContainsKey(pFusionItem);
                if (isItem && blockManager.IsInInventory(pFusionItem))
                {
                    return true;
                }
            }

            return false;
        }

        // Reload all three items in fusion panel
        private void ReloadFusionPanel()
        {
            // Redraws the panel from the shared fields. The resource shows amount times
            // fusionMultiplier, the energy shows its amount already computed by RecomputeEnergy,
            // and the product shows amount times fusionProductMultiplier.
            CItemSource resourceItem = sourceGO.GetComponent<CItemSource>();

            if (fusionResource.blockType == EBlockType.None)
            {
                resourceItem.ResetResource();
            }
            else
            {
                resourceItem.SetResource(fusionResource.blockType, fusionResource.amount * fusionMultiplier);
            }

            resourceItem = energyGO.GetComponent<CItemSource>();
            if (fusionEnergyResource.blockType == EBlockType.None)
            {
                resourceItem.ResetResource();
            }
            else
            {
                resourceItem.SetResource(fusionEnergyResource.blockType, fusionEnergyResource.amount);
            }

            resourceItem = productGO.GetComponent<CItemSource>();
            if (fusionProduct.product.blockType == EBlockType.None)
            {
                resourceItem.ResetResource();
            }
            else
            {
                resourceItem.SetResource(fusionProduct.product.blockType, fusionProduct.product.amount * fusionProductMultiplier);
            }

            // Provided energy is item count times energy per item, and the requirement is
            // fusionEnergy times the product multiplier. For example, 3 items worth 4 each against
            // fusionEnergy 5 with two products gives "12/10".
            int provided = fusionEnergyResource.amount * fusionEnergyMultiplier;
            energyNeededText.text = string.Format("{0}/{1}", provided, fusionEnergy * fusionProductMultiplier);
        }



        #endregion FusionMenu

        #region Called by CFusionItemComponent

        /// <summary>
        /// On the Resource tab, picking a new type loads its combos and restarts at one batch,
        /// while picking the current type again adds a batch if it was usable. On the Energy tab,
        /// the pick sets the energy type and its value per item. Both paths finish by updating the
        /// button.
        /// </summary>
        public void OnSelectItem (CFusionItemComponent pItem)
        {
            if (selectedIndex == EFusionTab.Resource)
            {
                // The second part of the condition is what makes a repeated pick of the same type
                // fall through to adding a batch.
                if (selectedItem == null || (selectedItem != null && pItem.Type != selectedItem.Type))
                {
                    // Runs before the new combos are read; it only acts while the previous product
                    // is still set.
                    ResetMultipliers();
                    // set new values from dictionary
                    CConfigFusion.fusionCombosResource.TryGetValue(pItem.Type, out fusionResource);
                    CConfigFusion.fusionCombosEnergy.TryGetValue(pItem.Type, out fusionEnergy);
                    CConfigFusion.fusionCombosProduct.TryGetValue(pItem.Type, out fusionProduct);
                    selectedItem = pItem;
                    // A snapshot taken at selection time; CheckFusionButton relies on it instead
                    // of the entry's current state.
                    selectedItemActive = pItem.IsActive;

                    RecomputeEnergy();
                    ReloadFusionPanel();

                    if (!selectedItem.IsActive)
                    {
                        ShowTooltipHelp();
                    }
                }
                else if (selectedItem.IsActive)
                {
                    AddFusionProduct(pItem.Type);
                }
            }
            // selectedIndex == EFusionTab.Energy
            else
            {
                // The dictionary value is the energy one item of this type provides, which
                // RecomputeEnergy divides by.
                CConfigFusion.fusionEnergy.TryGetValue(pItem.Type, out fusionEnergyMultiplier);
                fusionEnergyResource.blockType = pItem.Type;

                RecomputeEnergy();
                ReloadFusionPanel();
                if (!pItem.IsActive)
                {
                    ShowTooltipHelp();
                }
            }

            CheckFusionButton();
        }

        // recompute number of energy resources according to product and multipliers
        private void RecomputeEnergy()
        {
            // RecomputeEnergy does nothing until an energy type is chosen, so selecting a resource
            // first leaves the energy slot empty.
            if (fusionEnergyResource.blockType == EBlockType.None)
            {
                return;
            }
            // Ceiling division: the number of energy items that covers the requirement. For
            // example, fusionEnergy 5 with two products gives 10; at 4 per item, 10 / 4 = 2 with
            // remainder 2, so 3 items.
            int fusionEnergyTotal = fusionEnergy * fusionProductMultiplier;
            fusionEnergyResource.amount = fusionEnergyTotal / fusionEnergyMultiplier;
            if (fusionEnergyTotal % fusionEnergyMultiplier > 0 )
            {
                fusionEnergyResource.amount += 1;
            }
        }

        /// <summary>
        /// The button is interactable only when an item is selected, that item was usable when
        /// picked, and the inventory holds both the scaled resource and the energy amount.
        /// </summary>
        private void CheckFusionButton()
        {
            if (selectedItem != null)
            {
                fusionButton.interactable = selectedItemActive;
                if (selectedItemActive)
                {
                    if (!CheckNeedResources())
                    {
                        fusionButton.interactable = false;
                    }
                }
            }
            else
            {
                fusionButton.interactable = false;
            }
        }

        /// <summary>
        /// Tries one more batch: both multipliers go up and roll back if the inventory cannot cover
        /// the larger resource cost. Energy is not checked here; CheckFusionButton disables the
        /// button when it runs short. For example, a cost of 2 with 5 in inventory allows two
        /// batches (4) but not three (6).
        /// </summary>
        private void AddFusionProduct(EBlockType pFusionItem)
        {
            SResource resource;
            CConfigFusion.fusionCombosResource.TryGetValue(pFusionItem, out resource);
            SProduct product;
            CConfigFusion.fusionCombosProduct.TryGetValue(pFusionItem, out product);

            if (resource.blockType != EBlockType.None)
            {
                fusionMultiplier++;
                fusionProductMultiplier++;

                if (!CheckNeedResources(true))
                {
                    fusionMultiplier--;
                    fusionProductMultiplier--;
                    return;
                }

                RecomputeEnergy();
                ReloadFusionPanel();
            }
            else
            {
                Debug.LogWarning("Produkt neni v dictionary, ikdyz by mel byt");
            }
        }

        /// <summary>
        /// Checks the resource cost scaled by fusionMultiplier and, unless told to ignore it, the
        /// computed energy amount.
        /// </summary>
        private bool CheckNeedResources(bool pIgnoreEnergy = false)
        {
            if (!blockManager.IsInInventoryAmount(fusionResource.blockType, fusionResource.amount * fusionMultiplier))
            {
                return false;
            }

            if (!pIgnoreEnergy && !blockManager.IsInInventoryAmount(fusionEnergyResource.blockType, fusionEnergyResource.amount))
            {
                return false;
            }

            return true;
        }

        private void ShowTooltipHelp()
        {
            // The away-from-furnace text appears only while far from the furnace and while fewer
            // than two tooltips are queued. Otherwise the not-enough-resources text is shown.
            if (!IsNearFurnace && inGameController.tooltipController.QueueSize < 2)
            {
                inGameController.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.AwayFromFurnace"), 2f);
            }
            else
            {
                inGameController.tooltipController.AddTooltip(CSingleton<CTranslation>.Instance.GetText("Tooltip.NotEnoughResources"), 2f);
            }
        }

        #endregion Called by CFusionItemComponent

        #region Called by Unity GUI

        /// <summary>
        /// Starts a fusion for the current selection. Unity's bool conversion of a component is
        /// false when the entry is null or destroyed.
        /// </summary>
        public void FusionButtonClick()
        {
            // check if something is selected in menu
            if (selectedItem) 
            {
                // check if need resources are present
                if (!CheckNeedResources())
                {
                    return;
                }

                // log fusion
                CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder()
                                                    .SetEventCategory("Game")
                                                    .SetEventAction("Fusion Started")
                                                    .SetEventLabel(selectedItem.Type.ToString())
                                                    .SetEventValue(0));

                // The order matters. The list is rebuilt because the inventory just changed.
                // ResetMultipliers runs before ClearFusionPanel, because clearing sets the product
                // to None and ResetMultipliers would then skip its reset.
                StartCreating();
                ReloadFusionMenu();
                selectedItem = null;
                ResetMultipliers();
                CheckFusionButton();
                ClearFusionPanel(false);
            }
        }

        /// <summary>
        /// Cancels the job in slot pId. The resource cost times the slot's multiplier and the
        /// energy recorded in the slot go back to the inventory. The slot is reset and later jobs
        /// move up, and if slot 0 was cancelled, CheckWaitList starts the next job's timer.
        /// </summary>
        public void FusionItemWaitClick(int pId)
        {
            CFusionItemWaiting fusingProduct = productList[pId].GetComponent<CFusionItemWaiting>();

            SResource resource;
            CConfigFusion.fusionCombosResource.TryGetValue(fusingProduct.ProductType, out resource);

            // Return resource and energy to inventory
            if (resource.blockType != EBlockType.None)
            {
                blockManager.AddItem(resource.blockType, resource.amount * fusingProduct.GetMultiplier());
            }
            RefundEnergy(fusingProduct);

            // reset item
            fusingProduct.ResetTimer(true);

            // move all items
            CheckWaitList(pId);
            // activate fusionItems
            CheckFusionItems();
            // check if button is enabled
            CheckFusionButton();
        }

        // try to activate items of the shown tab that was unactive before fusioning start
        private void CheckFusionItems()
        {
            // Only entries that are currently inactive and belong to the shown tab are checked
            // again; rows keep their positions, and only the sprite and state change.
            foreach (CFusionItemComponent item in fusionItemList)
            {
                if (!item.IsActive && CConfigFusion.CheckFusionItemTab(item.Type, selectedIndex))
                {
                    // try to activate item; away from the furnace it stays unusable
                    if (CheckFusionItem(item.Type, selectedIndex) && IsNearFurnace)
                    {
                        item.transform.GetComponent<Image>().sprite = itemActive;
                        item.SetActive(true, true);
                    }
                    else
                    {
                        item.transform.GetComponent<Image>().sprite = itemInActive;
                        item.SetActive(true, false, 0.3f);
                    }
                }
            }
        }

        #endregion Called by Unity GUI

        #region Fusion Timers

        // start created new item timer
        private void StartCreating()
        {
            // Uses the first slot that is free or already making the same product. Because jobs
            // stay packed at the front, that slot is either the same-product slot or the first
            // empty one. If all six slots hold other products, nothing is taken from the
            // inventory.
            for (int i = 0; i < NUM_WAITLIST; i++)
            {
                productListItem = productList[i].GetComponent<CFusionItemWaiting>();
                bool sameItem = productListItem.ProductType == fusionProduct.product.blockType;
                if (!productListItem.IsSetTimer() || sameItem)
                {
                    // remove resources from inventory
                    if (fusionResource.blockType != EBlockType.None)
                    {
                        blockManager.RemoveItem(fusionResource.blockType, fusionResource.amount * fusionMultiplier);
                    }
                    if (fusionEnergyResource.blockType != EBlockType.None)
                    {
                        blockManager.RemoveItem(fusionEnergyResource.blockType, fusionEnergyResource.amount);
                    }
                    // A matching slot gets the extra batches and energy added to it instead of a
                    // new job.
                    if (sameItem)
                    {
                        productListItem.AddMultiplier(fusionEnergyResource.blockType, fusionEnergyResource.amount, fusionProductMultiplier);
                    }
                    else
                    {
                        // set parameters
                        productListItem.SetParams(fusionEnergyResource.blockType, fusionEnergyResource.amount, fusionProduct, fusionProductMultiplier);

                        // start timer
                        if (i == 0)
                        {
                            Coroutine timer = playerManager.StartCoroutine(FusionCoroutine(fusionProduct.produceTime));
                            productListItem.SetTimer(timer);
                            productListItem.FuseItem();
                        }
                    }

                    break;
                }
            }
        }

        private IEnumerator FusionCoroutine(float pTime)
        {
            yield return new WaitForSeconds(pTime);
            OnItemMelted();
        }

        /// <summary>
        /// Handles a finished timer. It finds the first slot whose timer is done, adds its product
        /// to the inventory and plays a sound. If batches remain, the same slot runs again with one
        /// fewer batch; otherwise its energy is refunded, the slot is reset and the queue shifts
        /// forward.
        /// </summary>
        private void OnItemMelted()
        {
            CFusionItemWaiting createdItem = null;
            int index = -1;

            // find done timer
            for (int i = 0; i < NUM_WAITLIST; i++)
            {
                createdItem = productList[i].GetComponent<CFusionItemWaiting>();
                if (createdItem.IsTimerDone())
                {
                    index = i;
                    break;
                }
            }

            if (createdItem == null)
            {
                return;
            }

            CSingleton<CInGameController>.Instance.uItemPickedManager.PickedItem(createdItem.ProductType, createdItem.Amount);

            blockManager.AddItem(createdItem.ProductType, createdItem.Amount);
            playerManager.audioHandle.PlaySound(EPlayerSound.FusionComplete);

            // check if there are any enqueued product to make
            if (createdItem.GetMultiplier() > 1)
            {
                Coroutine timer = playerManager.StartCoroutine(FusionCoroutine(createdItem.ProduceTime));
                createdItem.SubMultiplier(1);
                createdItem.SetTimer(timer);
                createdItem.FuseItem();
            }
            else
            {
                // try refund energy
                RefundEnergy(createdItem);

                // reset item
                createdItem.ResetTimer(true);

                // Shifting from the freed slot restarts the timer of whichever job lands in slot
                // 0.
                CheckWaitList(index);
            }

            // The inventory changed, so the next layout must run even if the menu is closed right
            // now.
            needToReloadGUI = true;
            // do not reload inventory if not needed
            if (isActiveAndEnabled)
            {
                ReloadFusionMenu();
                CheckFusionButton();
            }
            else if (blockManager.isActiveAndEnabled)
            {
                blockManager.ReloadGUI(false);
            }
        }

        /// <summary>
        /// Walks the slot's InsertedEnergy list from first to last and adds each entry back to the
        /// inventory.
        /// </summary>
        public void RefundEnergy(CFusionItemWaiting pProduct)
        {
            LinkedListNode<SResource> itemIter = pProduct.InsertedEnergy.First;
            while (itemIter != null)
            {
                blockManager.AddItem(itemIter.Value.blockType, itemIter.Value.amount);
                itemIter = itemIter.Next;
            }
        }

        // ordering by List items
        private void CheckWaitList(int pId)
        {
            // Fills the freed slot pId by pulling each later job back one position. It stops at
            // the first empty slot after it, and starts a timer when a job lands in slot 0. For
            // example, cancelling slot 0 with jobs in slots 1 and 2 moves 1 to 0 (timer starts)
            // and 2 to 1, then stops at empty slot 3.
            for (int i = pId; i < NUM_WAITLIST - 1; i++)
            {
                if (!MoveItem(i, i + 1)){
                    break;
                }
                else if (i == 0)
                {
                    CFusionItemWaiting item = productList[i].GetComponent<CFusionItemWaiting>();
                    Coroutine timer = playerManager.StartCoroutine(FusionCoroutine(item.ProduceTime));
                    item.SetTimer(timer);
                    item.FuseItem();
                }
            }
        }

        // move item from one position to another return false if there isnt any active coroutine
        private bool MoveItem(int pId1, int pId2)
        {
            // Copies the job from pId2 into pId1 and resets pId2; it returns false and leaves both
            // slots untouched when pId2 has no timer set.
            CFusionItemWaiting targetItem = productList[pId1].GetComponent<CFusionItemWaiting>();
            CFusionItemWaiting movedItem = productList[pId2].GetComponent<CFusionItemWaiting>();

            // An empty next slot means the rest of the queue is empty as well, since jobs are
            // kept packed at the front.
            if (movedItem.IsSetTimer())
            {
                targetItem.SetItem(movedItem);
                movedItem.ResetTimer(false);
                return true;
            }
            return false;
        }

        #endregion Fusion Timers

        /// <summary>
        /// Switches between the resource and energy tabs; the int values of EFusionTab index tabs,
        /// tabsIcon and the icon sprite arrays. Picking the tab that is already open does nothing.
        /// </summary>
        public void FusionMenuClick(int tabIndex)
        {
            if (tabIndex == (int)selectedIndex)
            {
                return;
            }

            scrollbar.value = 1f;
            // tabsFrame[0] is the inactive frame and tabsFrame[1] the active one.
            tabs[(int)selectedIndex].sprite = tabsFrame[0];
            tabs[tabIndex].sprite = tabsFrame[1];

            tabsIcon[(int)selectedIndex].sprite = tabsIconNonSelected[(int)selectedIndex];
            tabsIcon[tabIndex].sprite = tabsIconSelected[tabIndex];

            selectedIndex = (EFusionTab)tabIndex;

            for (int i = 0; i < multipleStateItems.Count; i++)
            {
                // Entries that are both an item and an energy source change their info to match
                // the new tab.
                multipleStateItems[i].ChangeItemInfo(selectedIndex == EFusionTab.Energy);
            }
            needToReloadGUI = true;
            // The selection is kept across tabs, so a resource picked on one tab stays in the
            // panel while energy is chosen on the other.
            ReloadFusionMenu();
        }

        /// <summary>
        /// The same order as in FusionButtonClick: the multipliers are reset before the panel
        /// clears the product, otherwise the reset would be skipped.
        /// </summary>
        private void ResetFusionPanel()
        {
            // reset panel
            ResetMultipliers();
            ClearFusionPanel(true);
            selectedItem = null;
            CheckFusionButton();
        }
    }
}
