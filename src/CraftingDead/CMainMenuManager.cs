using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Hlavni manazer menu.
    /// </summary>
    public class CMainMenuManager : CMenuManager
    {
        /// <summary>
        /// Povinne. Reference na vsechny menu
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na vsechny menu")]
        private CAddMenuComponent[] menus = null;

        /// <summary>
        /// Povinne. Reference na casovac rate menu
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na casovac rate menu")]
        public CRateController rateController = null;

        /// <summary>
        /// Kaskadove zavola test referenci a nastavi hlavni menu
        /// </summary>
        private void Awake()
        {
            // Awake clears leftover garbage, checks references, and registers every menu before
            // the rate controller is configured.
            System.GC.Collect();
            CAssert.AutoCheck(this);
            foreach (CAddMenuComponent menu in menus)
            {
                AddMenu(menu);
            }

            // Nastavi google analytics 
            SetGoogleAnalytics(CSingleton<CCraftingDead>.Instance.ga.SendScreenHit);
            // Ads stay off in the main menu; the ad controller only turns them back on after the
            // game marks itself as in game.
            CSingleton<CCraftingDead>.Instance.adController.StopDisplayingAds();

            // Nastavi rate controller pro CraftingDead
            rateController.MaxMenuShow = 7;
            // The interval is in seconds: 8 * 60 * 60 = 28800, which is eight hours between rate
            // prompts.
            rateController.RateMenuTime = 8 * 60 * 60;
            // The debug config can hold the rate timer paused so the rate menu never comes up.
            rateController.IsPaused = CScriptableSingleton<CConfigDebug>.Instance.noShowRateMenu;
        }

        private void OnApplicationPause(bool pPaused)
        {
            // The pause flag goes straight to the rate timer, so the timer follows the app going
            // to the background and coming back.
            rateController.StartTimer(pPaused);
        }

        /// <summary>
        /// Update for input
        /// </summary>
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // An empty menu name means no menu is open, so Escape quits; otherwise it only
                // closes the top menu.
                if (GetActualMenu() == string.Empty)
                {
                    Application.Quit();
                }
                else
                {
                    CloseActualMenu();
                }
            }
        }

        /// <summary>
        /// Ukonci aplikaci (pro tlacitko exit v menu)
        /// </summary>
        public void ExitApp()
        {
            Application.Quit();
        }
    }
}
