/*
 * Offers a rating prompt that works in either the main menu or the game scene. Rate opens the
 * store page. Later, also triggered by Escape, calls StartTimer2(true) on the rate controller of
 * whichever manager the inGame flag selects, then closes that manager's menu.
 */
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;

namespace CraftingDead
{
    public class CRateMenu : CraftingDead.CMonoBehaviour
    {

        [TooltipAttribute("Reference na hlavni manazer z MainMenu sceny")]
        [SerializeField]
        [CanBeNull]
        private CMainMenuManager mainMenuManager;

        [TooltipAttribute("Reference na hlavni manazer z MainGame sceny")]
        [SerializeField]
        [CanBeNull]
        private CInGameManager inGameManager;

        [TooltipAttribute("Nachazi se rate  menu ve scene Main Game?")]
        [SerializeField]
        private bool inGame;

        private void Awake()
        {
            // This check only logs; with both references missing, Later does nothing.
            if (mainMenuManager == null && inGameManager == null)
                CDebug.LogError("Chybi alespon jedna reference na hlavni objekt!");
        }

        public void ButtonRate()
        {
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }

        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
                ButtonLater();
        }

        public void ButtonLater()
        {
            // The flag alone picks the manager; if the chosen reference is null, the button does
            // nothing even when the other one is set.
            if (inGame)
            {
                if (inGameManager != null)
                {
                    inGameManager.rateController.StartTimer2(true);
                    inGameManager.CloseActualMenu();
                }
            }
            else
            {
                if (mainMenuManager != null)
                {
                    mainMenuManager.rateController.StartTimer2(true);
                    mainMenuManager.CloseActualMenu();
                }
            }
        }
    }
}
