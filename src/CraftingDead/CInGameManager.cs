/*
 * Registers every in-game menu with the base menu manager and routes menu display to the game's
 * pause setter and screen names to analytics. It then opens InGameMenu. The Is…Menu properties
 * compare the current menu name with fixed strings. When rate prompting is enabled, each app pause
 * or resume restarts the rate timer. That timer only starts while InGameMenu is current, and
 * otherwise it retries after a 5 delay until it is.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Trida reprezentujici manazera inGame menu.
    /// </summary>
    public class CInGameManager : CMenuManager
    {
        #region Promene
        /// <summary>
        /// Each entry is passed to AddMenu in Awake before any ShowMenu call, so the names shown
        /// later must belong to these menus.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na vsetky menu.")]
        private CAddMenuComponent[] menus;

        [SerializeField]
        [Tooltip("HUD objekty v hre.")]
        private RectTransform[] uiRectTransforms;

        [SerializeField]
        [Tooltip("Povinne. Reference na casovac rate menu")]
        public CRateController rateController;

        [HideInInspector]
        public bool appPaused;
        #endregion

        #region Settery, gettery
        /// <summary>
        /// Vraci, zde je stav herni manager v cross menu.
        /// </summary>
        public bool IsInCrossMenu
        {
            get
            {
                return GetActualMenu() == "CrossMenu";
            }
        }

        /// <summary>
        /// Vraci, zde je stav herni manager v death menu.
        /// </summary>
        public bool IsInDeathMenu
        {
            get
            {
                return GetActualMenu() == "DeathMenu";
            }
        }

        /// <summary>
        /// Vraci, zde je stav herni manager v chest menu.
        /// </summary>
        public bool IsInChestMenu
        {
            get
            {
                return GetActualMenu() == "ChestMenu";
            }
        }

        /// <summary>
        /// Promo menu .
        /// </summary>
        public bool IsInPromoMenu
        {
            get
            {
                return GetActualMenu() == "PromoMenu";
            }
        }

        /// <summary>
        /// Vraci, zde je stav herni manager v nepozastaveném menu.
        /// </summary>
        public bool IsInNotPausedMenu
        {
            get
            {
                // Cross, chest and death menus count as not paused; the promo menu is left out.
                return IsInCrossMenu || IsInChestMenu || IsInDeathMenu;
            }
        }

        /// <summary>
        /// Set false in Awake, so OnApplicationPause does nothing until some caller sets it true.
        /// </summary>
        public bool EnableRateMenu{ get; set; }
        #endregion
        #region Unity metody
        private void Awake()
        {
            CAssert.AutoCheck(this);

            EnableRateMenu = false;
            // Pridame vsechny menu
            foreach (CAddMenuComponent menu in menus)
            {
                AddMenu(menu);
            }
           
            // Nastavi funkcni ukazatel k pauze menu
            SetShowMenuAction(CSingleton<CInGameController>.Instance.SetPause);

            // Nastavi akci GoogleAnalytics
            SetGoogleAnalytics(CSingleton<CCraftingDead>.Instance.ga.SendScreenHit);

            ShowMenu("InGameMenu");

            // The debug flag noShowRateMenu holds the timer paused; the prompt is capped at 7
            // showings with an interval value of 28800.
            rateController.IsPaused = CScriptableSingleton<CConfigDebug>.Instance.noShowRateMenu;
            rateController.MaxMenuShow = 7;
            rateController.RateMenuTime = 28800L;
        }

        private void Start()
        {
            CSingleton<CCraftingDead>.Instance.ga.SendScreenHit("InGameMenu");
            // First-start help opens over InGameMenu only in survival mode, when the debug config
            // allows help and the game has not yet recorded it as shown.
            if (CSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.SurvivalMode
                && CScriptableSingleton<CConfigDebug>.Instance.noShowHelp == false
                && CSingleton<CCraftingDead>.Instance.firstStartHelpShown == false)
            {
                ShowMenu("FirstStartHelp", false);
            }
        }

        private void OnApplicationPause(bool pPaused)
        {
            if (EnableRateMenu == false)
            {
                return;
            }

            // Stored so that StartRateTimer, even when it runs later from a retry, passes the
            // latest pause state to the rate controller.
            appPaused = pPaused;
            StartRateTimer();
        }

        public void StartRateTimer()
        {
            // While another menu is open, the start is postponed and checked again, repeating
            // until InGameMenu is current.
            if (actualShowingMenu != "InGameMenu")
            {
                this.Timer(StartRateTimer, 5);
                return;
            }
            rateController.StartTimer(appPaused, () =>
            {
                // Runs in the rate controller's callback: if another menu is open by then, the
                // whole start is scheduled again instead of being dropped.
                if (actualShowingMenu != "InGameMenu")
                {
                    this.Timer(StartRateTimer, 5);
                }

            });
        }
        #endregion
    }
}
