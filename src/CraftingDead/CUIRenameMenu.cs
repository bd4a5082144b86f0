using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    /// <summary>
    /// Ui komponenta hry reprezentujici herni menu pro pojmenovani svite.
    /// </summary>
    public class CUIRenameMenu : MonoBehaviour
    {
        #region Promene
        [Tooltip("Povinne. Zadavany text")]
        [SerializeField]
        private InputField inputField;
        #endregion
        #region Unity metody
        private void OnEnable()
        {
            // Loads the current world name each time the menu opens, so edits that were cancelled
            // are dropped.
            inputField.text = CSingleton<CInGameController>.Instance.world.worldName;
        }
        #endregion
        #region Metody
        /// <summary>
        /// Metoda, ktera uloží nový název hry daya do hry a do uložiště.
        /// </summary>
        public void ButtonRenameGameAction()
        {
            // Renames both the world in memory and the save in storage.
            CSingleton<CInGameController>.Instance.world.SetName(inputField.text);
            CSingleton<CCraftingDead>.Instance.storage.SetNewWorldName(inputField.text);
            CloseMenu();
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka Zpet do hry.
        /// Zavre pausa herni menu.
        /// </summary>
        public void ButtonBackToGameAction()
        {
            CloseMenu();
        }

        /// <summary>
        /// Metoda, zavírající menu.
        /// </summary>
        private void CloseMenu()
        {
            CSingleton<CInGameController>.Instance.inGameManager.CloseActualMenu(true);
        }
        #endregion
    }
}
