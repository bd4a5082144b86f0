using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Trida reprezentujici herni menu pri umrti postavy.
    /// </summary>
    public class CUIDeathMenu : CMonoBehaviour
    {
        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka Respawn.
        /// Obnovuje svet hry.
        /// </summary>
        public void ButtonRespawnAction()
        {

            CInGameController inGameController = CSingleton<CInGameController>.Instance;
            // The respawn event is logged with a value of 0 before the respawn itself.
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder()
                .SetEventCategory("Game")
                .SetEventAction("Player Respawned")
                .SetEventValue(0));
            inGameController.playerManager.Respawn();
            // Closes the death menu after the respawn, going back to the previous menu.
            inGameController.inGameManager.CloseActualMenu(true);
        }

        /// <summary>
        /// Metoda, kterou zavola event triggerr pri otevreni ingame death menu.
        /// </summary>
        public void ButtonLoadGameMenuAction()
        {
            CSingleton<CInGameController>.Instance.inGameManager.ShowMenu("LoadGameDeathMenu", false);
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka BackToMainMenu.
        /// Ukonci hru a vraci uzivatele do hlavniho menu.
        /// </summary>
        public void ButtonBackToMainMenuAction()
        {
            CSingleton<CInGameController>.Instance.GoToMainMenu();
        }

    }
}
