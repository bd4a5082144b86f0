/*
 * Keeps the armor tab of the cross menu in step with the inventory. Worn pieces sit in the four
 * playerArmor slot components, and all other armor items are prefab instances in a grid under
 * itemsTableTransform. Init fills both from the inventory's armor category, and SetSize measures
 * how many grid columns fit. ReloadGUI lays the grid out only after that measurement, and only
 * when needToReloadGUI is set. AddItem and RemoveItem react to inventory count changes, while
 * SelectedItem and SetGuiSelectedItem move a clicked item into, out of or across a slot, then
 * RecalculateArmor recounts the armor total and pushes it to the player.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
  public class CArmorManager : MonoBehaviour
  {
    [TooltipAttribute("Mezera mezi jednotlivymi polozkami v armor inventari")]
    [SerializeField]
    private float inventoryItemSpace = 75;
    [TooltipAttribute("Sirka mezery mezi pravou stranou armor menu a posledni polozkou v rade")]
    [SerializeField]
    private float endPosX = 10;
    [SerializeField][TooltipAttribute("Reference na objekt inventare")]
    private CInventoryManager blockManager;
    [TooltipAttribute("Prefab polozky do armor inventare")]
    [SerializeField]
    protected GameObject armorItemPrefab;
    [TooltipAttribute("Obrazek ramecku polozky, ktera neni vybrana")]
    [SerializeField]
    protected Sprite defaultFrame;
    [TooltipAttribute("Obrazek ramecku polozky, ktera je vybrana")]
    [SerializeField]
    protected Sprite selectedFrame;
    [TooltipAttribute("Misto, kam se budou polozky armor vkladat")]
    [SerializeField]
    private RectTransform itemsTableTransform;
    [TooltipAttribute("Reference na brneni hrace")]
    [SerializeField]
    private CArmorItemComponent[] playerArmor;
    [TooltipAttribute("Reference na scrollbar")]
    [SerializeField]
    private Scrollbar scrollbar;
    [TooltipAttribute("Reference na text zbroje")]
    [SerializeField]
    private Text armorText;
    [TooltipAttribute("Reference na 3D model hrace")]
    [SerializeField]
    private GameObject playerModel;
    /// <summary>
    /// Stays false until SetSize has computed columns. ReloadGUI does nothing before then, because
    /// its layout divides by the column count.
    /// </summary>
    private bool wasWindowSet = false;
    /// <summary>
    /// Set by every change to the grid or the slots and cleared by ReloadGUI, so a reload with
    /// nothing changed is skipped unless it is forced.
    /// </summary>
    private bool needToReloadGUI = true;
    private int columns;
    private List<CArmorItemComponent> armorItems;
    private CArmorItemComponent selectedItem;

    private void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
    }

    public void Init()
    {
      // Created only once, so calling Init again keeps the existing grid entries and
      // LoadItemsPrefabs skips their types.
      if (armorItems == null)
      {
        armorItems = new List<CArmorItemComponent>();
      }

      this.LoadItemsPrefabs(this.blockManager.GetItemsByCategory(EBlockCategory.Armor, false));
    }

    public IEnumerator SetSize()
    {
      // Waiting one frame means the table's rect width is read after layout rather than in the
      // frame the coroutine starts.
      yield return null;
      float maxSizeX = this.itemsTableTransform.rect.width - endPosX;
      float prefabSize = (this.armorItemPrefab.transform as RectTransform).sizeDelta.x;
      // Example: a 500 wide table with endPosX 10 and a 70 wide prefab gives 490 / 70 = 7, minus
      // one, so 6 columns.
      this.columns = (int)(maxSizeX / prefabSize) - 1;
      this.wasWindowSet = true;
    }

    private void OnEnable()
    {
      // Not forced, so the grid is rebuilt only if something changed while the menu was closed.
      this.ReloadGUI();
      this.RecalculateArmor();
      CSingleton<CInGameController>.Instance.bottomBar.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
      // The bottom bar is restored only while the controller singleton still exists.
      if(!CSingleton<CInGameController>.IsNull)
      {
        CSingleton<CInGameController>.Instance.bottomBar.gameObject.SetActive(true);
      }      
    }

    /// <summary>
    /// Called when the inventory gains a piece of armor. If the type is already shown in a slot or
    /// in the grid with a positive amount, only its count label changes. Otherwise a new grid entry
    /// is created and the grid is marked for relayout.
    /// </summary>
    public void AddItem(EBlockType pArmor)
    {
      if (this.CheckEquipedItems(pArmor))
      {
        return;
      }

      if (this.CheckNonEquipedItems(pArmor))
      {        
        return;
      }

      this.LoadItemPrefab(pArmor);
      this.needToReloadGUI = true;
    }

    /// <summary>
    /// Called when the inventory loses a piece of armor. While any units remain, the shown count is
    /// just updated; once the amount reaches zero both checks return false and the code below
    /// clears the type from the slots and the grid.
    /// </summary>
    public void RemoveItem(EBlockType pArmor)
    {
      if (this.CheckEquipedItems(pArmor))
      {
        return;
      }

      if (this.CheckNonEquipedItems(pArmor))
      {        
        return;
      }

      // The last unit of a worn piece is gone, so its slot is emptied and the armor counted again.
      for (int i = 0; i < this.playerArmor.Length; i++)
      {
        if (this.playerArmor[i].Type == pArmor)
        {
          this.playerArmor[i].Reset();
          this.RecalculateArmor();
        }
      }

      this.UnloadItemPrefab(pArmor);
      this.needToReloadGUI = true;
    }

    /// <summary>
    /// Returns true only when a slot holds this type and the inventory still has at least one,
    /// after writing the new count onto that slot. A missing type or an amount of zero or less
    /// returns false, so the caller goes on.
    /// </summary>
    private bool CheckEquipedItems(EBlockType pArmor)
    {
      var count = this.playerArmor.Length;

      for (int i = 0; i < count; i++)
      {
        if (this.playerArmor[i].Type == pArmor)
        {
          int amount = this.blockManager.GetItemAmount(pArmor);
          if (amount <= 0)
          {
            return false;
          }

          this.playerArmor[i].ChangeAmountText(amount);
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Same rule as CheckEquipedItems, applied to the grid entries instead of the worn slots.
    /// </summary>
    private bool CheckNonEquipedItems(EBlockType pArmor)
    {
      var count = this.armorItems.Count;
      for (int i = 0; i < count; i++)
      {
        if (this.armorItems[i].Type == pArmor)
        {
          int amount = this.blockManager.GetItemAmount(pArmor);
          if (amount <= 0)
          {
            return false;
          }

          this.armorItems[i].ChangeAmountText(amount);
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Equipped items whose type has an armor category go straight into the slot at the category's
    /// integer value. Everything else, including equipped items without a category, is collected
    /// first and then instantiated into the grid in list order.
    /// </summary>
    protected void LoadItemsPrefabs(List<KeyValuePair<EBlockType, SInventoryItem>> pItems)
    {
      var count = pItems.Count;
      List<EBlockType> equipableItems = new List<EBlockType>();

      for (int i = 0; i < count; i++)
      {
        KeyValuePair<EBlockType, SInventoryItem> item = pItems[i];

        //Ak sa polozka nachadza v mojom zozname tak nepokracuj
        if (this.armorItems.Any(x => x.Type == item.Key))
        {
          continue;
        }

        SInventoryItem data = item.Value;
        CConfigArmor.EArmorType armorType;
        if (data.isEquipped && CConfigArmor.armorCategory.TryGetValue(item.Key, out armorType))
        {
          // Indexes playerArmor by the enum's integer value, while SwitchItems uses the fixed
          // order Helmet 0, Vest 1, Pants 2, Boots 3; the two agree only if EArmorType follows
          // that order.
          this.playerArmor[(int)armorType].Init(this, item.Key, this.blockManager.GetItemAmount(item.Key));
        }
        else
        {
          equipableItems.Add(item.Key);
        }
      }

      count = equipableItems.Count;
      for (int i = 0; i < count; i++)
      {
        this.LoadItemPrefab(equipableItems[i]);
      }
    }

    private void LoadItemPrefab(EBlockType pItemType)
    {
      // Instances start inactive; ReloadGUI positions and activates them on the next relayout.
      GameObject item = GameObject.Instantiate(armorItemPrefab, itemsTableTransform);
      item.name = "ItemA" + pItemType;
      item.SetActive(false);

      var itemAmount = this.blockManager.GetItemAmount(pItemType);
      CArmorItemComponent itemComponent = item.GetComponent<CArmorItemComponent>();
      itemComponent.Init(this, pItemType, itemAmount);
      this.armorItems.Add(itemComponent);
    }

    private void UnloadItemPrefab(EBlockType pItemType)
    {
      var count = this.armorItems.Count;
      CArmorItemComponent item;
      // Walks backwards so that removing an entry does not shift the ones still to be visited.
      // Every entry of the type is removed, not just the first.
      for (int i = count - 1; i >= 0; i--)
      {
        item = this.armorItems[i];
        if (item.Type == pItemType)
        {
          Destroy(item.gameObject);
          this.armorItems.Remove(item);
        }
      }
    }

    /// <summary>
    /// Logs an analytics event and moves the selected frame from the previous item to this one. It
    /// then equips, unequips or swaps the item through the slot of its armor category.
    /// </summary>
    public virtual void SelectedItem(CArmorItemComponent pInventoryItem)
    {
      CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(
                new EventHitBuilder()
                    .SetEventCategory("Game")
                    .SetEventAction("Player Used Armor")
                    .SetEventLabel(pInventoryItem.Type.ToString())
                    .SetEventValue(0)
                );

      if (this.selectedItem != null)
      {
        this.HighlightItem(this.selectedItem, this.defaultFrame);
      }

      this.selectedItem = pInventoryItem;
      this.HighlightItem(this.selectedItem, this.selectedFrame);
      this.SwitchItems(pInventoryItem);
    }

    private void HighlightItem(CArmorItemComponent pItem, Sprite pFrameSprite)
    {
      pItem.SetFrameImage(pFrameSprite);
    }

    private void SwitchItems(CArmorItemComponent pSelectedItem)
    {
      CConfigArmor.EArmorType armorCategory;

      // Ak sa polozka nachadza v kategorii armoru
      if (CConfigArmor.armorCategory.TryGetValue(pSelectedItem.Type, out armorCategory))
      {
        // Types without an armor category fall through, and nothing changes.
        switch(armorCategory)
        {        
          case CConfigArmor.EArmorType.Helmet:
            this.SetGuiSelectedItem(this.playerArmor[0]);
            break;

          case CConfigArmor.EArmorType.Vest:
            this.SetGuiSelectedItem(this.playerArmor[1]);
            break;

          case CConfigArmor.EArmorType.Pants:
            this.SetGuiSelectedItem(this.playerArmor[2]);
            break;

          case CConfigArmor.EArmorType.Boots:
            this.SetGuiSelectedItem(this.playerArmor[3]);
            break;
        }
      }
    }

    /// <summary>
    /// Requires selectedItem to be set. In the first case an empty slot takes the selected item. In
    /// the second, an occupied slot reached through an equipped item gives that item back to the
    /// grid. In the third, an occupied slot reached through a grid item swaps the two types between
    /// the slot and that grid entry.
    /// </summary>
    public void SetGuiSelectedItem(CArmorItemComponent pEquipedArmorItem)
    {
      //Priznak toho, ze prisel nejaky zmena, ktera bude muset byt refreshnuta v GUI
      needToReloadGUI = true;

      // Jaka polozka je na danem miste(je vybrane)
      var equipedItemType = pEquipedArmorItem.Type;
      var selectedItemAmount = this.blockManager.GetItemAmount(this.selectedItem.Type);
      if (equipedItemType == EBlockType.None)
      {
        //Vybrana polozka nesmi byt aktualne nasazeny
        if (this.selectedItem.IsEquiped)
        {
          return;
        }               

        pEquipedArmorItem.Init(this, this.selectedItem.Type, selectedItemAmount);
        this.blockManager.EquipItem(this.selectedItem.Type, true);
        // Destroy takes effect only at the end of the frame, so selectedItem can still be hidden
        // and cleared on the next lines. Clearing it means the next selection does not reset its
        // frame.
        UnloadItemPrefab(this.selectedItem.Type);
        this.selectedItem.Hide();
        this.selectedItem = null;
      }
      else
      {
        //Pokud odebiras polozku
        if (this.selectedItem.IsEquiped)
        {
          // The unequipped type gets a fresh grid entry before the slot is cleared.
          this.blockManager.EquipItem(this.selectedItem.Type, false);
          LoadItemPrefab(this.selectedItem.Type);
          pEquipedArmorItem.Reset();
        }
        else
        {
          // The grid entry is reused for the old slot type rather than destroyed, so selectedItem
          // now shows the piece just taken off.
          var oldEquipedItemType = pEquipedArmorItem.Type;
          var oldEquipedItemAmount = this.blockManager.GetItemAmount(pEquipedArmorItem.Type);

          this.blockManager.EquipItem(pEquipedArmorItem.Type, false);
          this.blockManager.EquipItem(this.selectedItem.Type, true);

          pEquipedArmorItem.Init(this, this.selectedItem.Type, selectedItemAmount);
          this.selectedItem.Init(this, oldEquipedItemType, oldEquipedItemAmount);
        }
      }

      // The pulse flag is read by the cross menu when it closes.
      this.RecalculateArmor(pPulse:true);
      this.ReloadGUI();
    }

    /// <summary>
    /// Sums the power of each slot's type. A type missing from armorPower adds 0, because
    /// TryGetValue leaves power at its default. Example: a helmet worth 10 and a vest worth 25 with
    /// two empty slots give 35, shown as the translated label followed by "35 %" and passed to the
    /// player manager.
    /// </summary>
    private void RecalculateArmor(bool pPulse = false)
    {
      int power;
      int percentage = 0;
      EBlockType type;

      var count = this.playerArmor.Length;
      for (int i = 0; i < count; i++)
      {
        type = this.playerArmor[i].Type;
        CConfigArmor.armorPower.TryGetValue(type, out power);
        percentage += power;
      }

      armorText.text = CSingleton<CTranslation>.Instance.GetText("CrossMenu.Armor.Armor") + percentage + " %";
      CSingleton<CInGameController>.Instance.playerManager.UpdateArmor(percentage);
      CSingleton<CInGameController>.Instance.crossMenu.DoPulseArmor = pPulse;
    }

    /// <summary>
    /// pReloadAnyway bypasses only the change flag, never the missing column count.
    /// </summary>
    public void ReloadGUI(bool pReloadAnyway = false)
    {
      if (this.wasWindowSet == false)
      {
        return;
      }

      if (this.needToReloadGUI == false && pReloadAnyway == false)
      {
        return;
      }

      int row = -1;
      int count = armorItems.Count;
      for (int i = 0; i < count; i++)
      {
        CArmorItemComponent item = armorItems[i];
        // Fills rows left to right. With 6 columns, index 7 lands in column 1 of row 1, at local
        // position (75, -75) for the default spacing of 75.
        int column = i % columns;
        if (column == 0)
        {
          row++;
        }

        GameObject itemObject = item.gameObject;

        // Parent and scale are set again on every pass, so each entry ends up under the table at
        // unit scale.
        itemObject.transform.SetParent(itemsTableTransform);
        itemObject.transform.localScale = CVector3.one;
        itemObject.transform.localPosition = new Vector2(column * inventoryItemSpace, -row * inventoryItemSpace);
        itemObject.SetActive(true);
      }

      Vector3 height = this.itemsTableTransform.sizeDelta;
      // The content height is count / columns + 1 rows at 74 each, plus the parent's rect y and
      // 25. For 10 items in 6 columns that is (10 / 6 + 1) * 74, about 197, before the two
      // offsets. The division is in float, so a partial row counts fractionally.
      height.y = ((float)this.armorItems.Count / this.columns + 1) * 74 + (this.itemsTableTransform.parent as RectTransform).rect.y + 25;

      this.itemsTableTransform.sizeDelta = height;
      this.needToReloadGUI = false;
    }    
  }
}
