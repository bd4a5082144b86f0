using SolvoTix;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

namespace CraftingDead
{
    /// <summary>
    /// Trida reprezentujici puasa herni ingame menu.
    /// </summary>
    public class CUIPausaMenu : CMonoBehaviour
    {
        #region Promene
        [Tooltip("Povinne. Reference na text verze buildu")]
        [SerializeField]
        private Text versionText;

        private CInGameController gameController;
        #endregion
        #region Unity metody
        private void Awake()
        {
            CAssert.AutoCheck(this);
            gameController = CSingleton<CInGameController>.Instance;
        }
        #endregion
        #region Metody
        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka Zpet do hry.
        /// Zavre puasa herni menu.
        /// </summary>
        public void ButtonBackToGameAction()
        {
            // Closes the pause menu and returns to the menu beneath it.
            gameController.inGameManager.CloseActualMenu(true);
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka Options.
        /// Vyvola herni menu.
        /// </summary>
        public void ButtonOptionsMenuAction()
        {
            // Editor modes open the editor options menu; any other mode opens nothing.
            switch (gameController.gameMode)
            {
                case CCraftingDead.EGameMode.SurvivalMode:
                case CCraftingDead.EGameMode.CreativeMode:
                    gameController.inGameManager.ShowMenu("InGameOptionsMenu", false);
                    break;
                case CCraftingDead.EGameMode.EditorPoi:
                case CCraftingDead.EGameMode.EditorMap:
                    gameController.inGameManager.ShowMenu("InGameEditorOptionsMenu", false);
                    break;
            }
        }

        /// <summary>
        /// Metoda, kterou zavola event triggerr pri otevreni ingame pause menu.
        /// </summary>
        public void ButtonLoadGameMenuAction()
        {
            gameController.inGameManager.ShowMenu("LoadGamePausaMenu", false);
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka pro prejmenovani hry.
        /// </summary>
        public void ButtonRenameGameMenuAction()
        {
            gameController.inGameManager.ShowMenu("RenameMenu", false);
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka BackToMainMenu.
        /// Ukonci hru a vraci uzivatele do hlavniho menu.
        /// </summary>
        public void ButtonBackToMainMenuAction()
        {
            gameController.GoToMainMenu();
        }

        /// <summary>
        /// Metoda, ktera je volana po kliku na Save Editor Button.
        /// </summary>
        public void ButtonSaveEditorMenuAction()
        {
            gameController.inGameManager.ShowMenu("SaveEditorMenu", false);
        }

        /// <summary>
        /// Metoda, ktera je volana po kliku na Load Editor Button.
        /// </summary>
        public void ButtonLoadEditorMenuAction()
        {
            gameController.inGameManager.ShowMenu("LoadEditorMenu", false);
        }
        #endregion

    }
}
