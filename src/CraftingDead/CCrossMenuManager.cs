/*
 * Hosts the cross menu and its four tabs, armor, crafting, block inventory and fusion, switched
 * through tabsManager bookmarks 0 to 3. Init must run before the open, close and toggle methods,
 * because it fetches the game manager they use. CacheMenu briefly activates the menu and
 * initializes each tab's manager while that tab is shown. It waits for the armor and inventory
 * grids to measure themselves, then hides the menu again. On close, a pending armor pulse set by
 * the armor tab is played on the HUD.
 */
using System.Collections;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
  public class CCrossMenuManager : CMonoBehaviour
  {    
    [TooltipAttribute("Recttransform korenoveho rodice")]
    [SerializeField]
    private RectTransform hudRectTransform;
    [TooltipAttribute("CanvasScaler korenoveho rodice")]
    [SerializeField]
    private CanvasScaler hudCanvasScaler;
    [TooltipAttribute("GUI jednotlivych tabu")]
    [SerializeField]
    private GameObject[] tabsObject;

    [TooltipAttribute("Manazer skript block tabu")]
    [SerializeField]
    public CInventoryManager inventoryManager;
    [TooltipAttribute("Manazer skript craft tabu")]
    [SerializeField]
    private CCraftingManager craftingManager;
    [TooltipAttribute("Manazer skript armor tabu")]
    [SerializeField]
    private CArmorManager armorManager;
    [TooltipAttribute("Manazer skript fusion tabu")]
    [SerializeField]
    private CFusionManager fusionManager;

    [TooltipAttribute("Manazer tabu")]
    [SerializeField]
    private CBookmarks tabsManager;
    private CInGameManager inGameManager;
    private CInGameController inGameController;

    /// <summary>
    /// True only while the cross menu is the current menu and the block tab, bookmark 2, is active.
    /// </summary>
    public bool IsInventoryOpen
    {
      get
      {
        return
          this.inGameManager.GetActualMenu() == "CrossMenu" &&
          this.tabsManager.activeBookmark == 2;
      }
    }
    /// <summary>
    /// Set by the armor tab after each recount and consumed in OnDisable, so the pulse plays once
    /// after the menu closes.
    /// </summary>
    public bool DoPulseArmor = false;

    private void Awake()
    {
      CAssert.AutoCheck(this, EObjectsToCheck.All, EPublicFieldsSettings.All);      
      // Tabs are widened by the amount the HUD is wider than the canvas reference width: a 2000
      // wide HUD against a 1920 reference adds 80 to each tab.
      float xDifference = this.hudRectTransform.sizeDelta.x - this.hudCanvasScaler.referenceResolution.x;
      var tabCount = this.tabsObject.Length;

      for (int i = 0; i < tabCount; i++)
      {
        RectTransform tabRect = this.tabsObject[i].transform as RectTransform;
        tabRect.sizeDelta = new Vector2(tabRect.sizeDelta.x + xDifference, tabRect.sizeDelta.y);
      }

      tabsManager.SetBookmark(2);
    }

    private void OnEnable()
    {
      // Forces a full garbage collection each time the menu opens, as OnDisable does each time it
      // closes.
      System.GC.Collect();
    }

    private void OnDisable()
    {
      System.GC.Collect();
      if (this.DoPulseArmor)
      {
        this.DoPulseArmor = false;
        inGameController.handPicker.InfoPlayerManager.PulseArmor();
      }
    }

    public void ArmorClick()
    {
      if (tabsManager.activeBookmark != 0)
      {
        tabsManager.SetBookmark(0);
      }
    }

    public void CraftClick()
    {
      if (tabsManager.activeBookmark != 1)
      {
        tabsManager.SetBookmark(1);
      }
    }

    public void BlockClick()
    {
      if (tabsManager.activeBookmark != 2)
      {        
        tabsManager.SetBookmark(2);
      }
    }

    public void FusionClick()
    {
      if (tabsManager.activeBookmark != 3)
      {
        tabsManager.SetBookmark(3);
      }
    }


    public CArmorManager GetArmorManager()
    {
      return this.armorManager;
    }

    public CCraftingManager GetCraftManager()
    {
      return this.craftingManager;
    }

    public CInventoryManager GetBlockManager()
    {
      return this.inventoryManager;
    }

    public CFusionManager GetFusionManager()
    {
      return this.fusionManager;
    }

    public void ButtonBackToGameAction()
    {
      this.Close();
    }

    public void Init()
    {
      this.inGameController = CSingleton<CInGameController>.Instance;
      this.inGameManager = this.inGameController.inGameManager;
    }

    public IEnumerator CacheMenu()
    {
      gameObject.SetActive(true);

      this.armorManager.Init();
      tabsManager.SetBookmark(0);
      // The armor tab must be the active bookmark here, so that its table has a width when SetSize
      // measures it one frame later.
      yield return StartCoroutine(this.armorManager.SetSize());

      this.craftingManager.Init();
      tabsManager.SetBookmark(1);

      this.fusionManager.Init();
      tabsManager.SetBookmark(3);      

      // Ends on the block tab, the same default that Awake selects, and sizes the inventory grid
      // there.
      tabsManager.SetBookmark(2);
      yield return StartCoroutine(this.inventoryManager.inventoryMenuScript.SetSize());

      gameObject.SetActive(false);
    }

    /// <summary>
    /// Sets the movement pause from the menu state. Close instead toggles the pause, and Open
    /// leaves it unchanged.
    /// </summary>
    public void ToogleMenu()
    {
			if (this.inGameManager.GetActualMenu() == "CrossMenu")
      {
        this.inGameManager.CloseActualMenu(true);
        CSingleton<CInGameController>.Instance.SetPauseMovement(false);
      }
      else
      {
        this.inGameManager.ShowMenu("CrossMenu", false);
        CSingleton<CInGameController>.Instance.SetPauseMovement(true);
      }
    }

    public void Open()
    {
			if (this.inGameManager.GetActualMenu() != "CrossMenu")
      {
        this.inGameManager.ShowMenu("CrossMenu", false);
      }
    }

    public void Close()
    {
			if (this.inGameManager.GetActualMenu() == "CrossMenu")
      {
        this.inGameController.TooglePauseMovement();
        this.inGameManager.CloseActualMenu(true);
      }
    }
  }
}
