/*
 * Shows one recipe in the crafting list. Init looks up the product's sprite, a translated name
 * key, an ability value chosen by the recipe's tab, the craft time and the crafting source. It
 * also records the combo, type and favorite flag for the crafting manager. Select hands this entry
 * to the crafting manager, and SetActive shows or hides the entry and fades its images.
 */
using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
  public class CCraftingItemComponent : CMonoBehaviour
  {
    [TooltipAttribute("Obrazek polozky")]
    [SerializeField]
    private Image itemImage;
    [TooltipAttribute("Nazev polozky")]
    [SerializeField]
    private CTextTranslation itemName;
    [TooltipAttribute("Ikona vlastnosti polozky")]
    [SerializeField]
    private Image abilityIcon;
    [TooltipAttribute("Ikona pozadovaneho zdroje crafteni")]
    [SerializeField]
    private Image sourceIcon;
    [TooltipAttribute("Hodnota vlastnosti polozky")]
    [SerializeField]
    private Text abilityNum;
    [TooltipAttribute("Jak dlouho se bude craftit")]
    [SerializeField]
    private Text productTime;
    [TooltipAttribute("Transform komponenty s casem")]
    [SerializeField]
    private Transform timeTransform;
    [TooltipAttribute("Seznam pouzitelnych ikon vlastnosti polozky")]
    [SerializeField]
    private Sprite[] abilityIcons;
    [TooltipAttribute("Seznam pouzitelnych ikon zdroje crafteni")]
    [SerializeField]
    private Sprite[] sourceIcons;

    /// <summary>
    /// Static and shared by all entries; it is added to the time text position whenever a recipe
    /// needs no source icon.
    /// </summary>
    private static Vector3 timeOffset = new Vector3(0, 20, 0);

    private CCraftingManager craftingManager;

    public ECraftingCombo CraftCombo { get; private set; }
    public bool IsFavorite { get; set; }
    public EBlockType Type { get; private set; }
    public float ProductTime { get; private set; }

    public bool IsActive { get; private set; }
    private Image image;

    public void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);
    }

    public void Init(ECraftingCombo pCraftCombo, EBlockType pType)
    {
      this.craftingManager = CSingleton<CInGameController>.Instance.crossMenu.GetCraftManager();
      this.image = GetComponent<Image>();
      this.CraftCombo = pCraftCombo;

      this.itemImage.sprite = CConfigBlocks.GetBlockSprite(pType);
      this.itemName.key = "CrossMenu.CraftItem." + pType;

      // Icons are taken by fixed index, Block 0, Food 1, Armor 2, Weapon 3, so abilityIcons must
      // hold at least four sprites in that order. Other tabs leave the ability icon and number
      // untouched.
      switch (CConfigCrafting.GetComboCategoryTab(pCraftCombo))
      {
        case ECraftingTab.Block:
          this.abilityIcon.sprite = this.abilityIcons[0];
          this.abilityNum.text = CConfigBlocks.GetBlockData(pType).maxHealth.ToString();
          break;
        case ECraftingTab.Food:
          this.abilityIcon.sprite = this.abilityIcons[1];
          this.abilityNum.text = CConfigBlocks.GetFoodData(pType).ToString();
          break;
        case ECraftingTab.Armor:
          this.abilityIcon.sprite = this.abilityIcons[2];
          this.abilityNum.text = CConfigBlocks.GetBlockData(pType).maxHealth.ToString();
          break;
        case ECraftingTab.Weapon:
          this.abilityIcon.sprite = this.abilityIcons[3];
          this.abilityNum.text = CConfigWeapons.GetWeaponInfo(pType).damage.ToString();
          break;
      }
      
      SProduct product;
      CConfigCrafting.craftingCombosProducts.TryGetValue(pCraftCombo, out product);
      this.ProductTime = product.produceTime;
      // Whole seconds go before the colon and hundredths after it: a produceTime of 12.5 gives
      // "12:50", and 3.07 gives "03:07".
      var hundredths = Mathf.RoundToInt((product.produceTime - (int)product.produceTime) * 100);
      this.productTime.text = ((int)product.produceTime).ToString("00") + ":" + hundredths.ToString("00");

      switch (CConfigCrafting.GetComboSource(pCraftCombo))
      {
        case ECraftingSource.CraftingTable:
          this.sourceIcon.sprite = this.sourceIcons[0];
          this.sourceIcon.enabled = true;
          break;
        case ECraftingSource.Furnace:
          this.sourceIcon.sprite = this.sourceIcons[1];
          this.sourceIcon.enabled = true;
          break;
        // With no source icon the time text moves by timeOffset. The offset is added to the
        // position, so running Init again on the same entry moves it again.
        default:
          this.sourceIcon.enabled = false;
          timeTransform.localPosition += timeOffset;
          break;
      }

      this.Type = pType;
      this.IsFavorite = CConfigCrafting.GetComboFavoriteInfo(pCraftCombo);
    }

    public void Select()
    {      
      this.craftingManager.OnSelectItem(this);
    }

    /// <summary>
    /// When isActivePrefab is false, the object is only hidden and IsActive stays unchanged.
    /// Otherwise IsActive is stored first, so an intensity outside 0 to 1 still updates it but only
    /// logs and keeps the old alpha.
    /// </summary>
    public void SetActive(bool isActivePrefab, bool pActive = false, float pIntensity = 1.0f)
    {
      this.gameObject.SetActive(isActivePrefab);

      if(isActivePrefab == false)
      {
        return;
      }

      this.IsActive = pActive;
      
      if(pIntensity < 0 || pIntensity > 1)
      {
        Debug.Log("Hodnota pruhlednosti musi byt v rozmezi 0 a 1");
        return;
      }
      // Only the background, the product image and the ability icon fade; the source icon and the
      // texts keep their alpha.
      Color matColor = image.color;      
      matColor.a = pIntensity;
      image.color = matColor;

      matColor = itemImage.color;
      matColor.a = pIntensity;
      itemImage.color = matColor;

      matColor = abilityIcon.color;
      matColor.a = pIntensity;
      abilityIcon.color = matColor;
    }
  }
}
