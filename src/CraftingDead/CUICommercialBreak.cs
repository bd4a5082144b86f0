/*
 * Shows an overlay that pauses the game and displays a number set through SetText. Hide removes
 * the overlay and unpauses only when the in-game menu is the active one. Each method logs and
 * swallows any exception instead of passing it on.
 */
namespace CraftingDead
{
    using SolvoTix;
    using System;
    using UnityEngine;
    using UnityEngine.EventSystems;
    using UI = UnityEngine.UI;

    public class CUICommercialBreak : CMonoBehaviour
    {
        #region Serialized Fields

        [SerializeField] private UI.Text numberText;

        #endregion Serialized Fields

        #region Methods

        public void Show()
        {
            try
            {
                // Pauses before showing, so the game is stopped while the overlay is visible.
                CInGameController.Instance.SetPause(true);

                this.gameObject.SetActive(true);
            }
            catch (Exception ex)
            {
                Debug.LogError("Show: " + ex.Message);
            }
        }

        public void SetText(int pNumber)
        {
            try
            {
                this.numberText.text = pNumber.ToString();
            }
            catch (Exception ex)
            {
                Debug.LogError("SetText: " + ex.Message);
            }
        }

        public void Hide()
        {
            try
            {
                this.gameObject.SetActive(false);
                var gameController = CInGameController.Instance;

                // Another open menu keeps the game paused after the overlay closes.
                if (gameController.inGameManager.GetActualMenu() == "InGameMenu")
                {
                    gameController.SetPause(false);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Hide: " + ex.Message);
            }
        }

        #endregion Methods
    }
}
