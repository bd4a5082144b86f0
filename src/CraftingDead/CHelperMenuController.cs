/*
 * Drives a one-time hint in the main menu, using a saved flag under key "1" that Awake reads and
 * DeactiveCreateNewGameArrowHelp writes. Until the flag is set, the arrow's scale animation runs.
 * Once the player dismisses the hint, the flag is stored and the new-game button's animation is
 * switched on instead. Because the flag is stored, the hint stays off on later launches.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CHelperMenuController : CExtendedMonoBehaviour
    {
        #region Promene
        [SerializeField]
        [Tooltip("Povinne. Ref na pravoi sipku u create newgame")]
        private GameObject buttonArrowRight;

        [SerializeField]
        [Tooltip("Povinne. Ref na new game button")]
        private GameObject buttonNewGame;

        private CScaleAnimationComponent arrowRightScaleAnim;
        private CScaleAnimationComponent buttonNewGameAnim;
        #endregion

        #region Metody
        void Awake()
        {
            arrowRightScaleAnim = buttonArrowRight.GetComponent<CScaleAnimationComponent>();
            buttonNewGameAnim = buttonNewGame.GetComponent<CScaleAnimationComponent>();
            if (CPlayerPrefsX.GetBool("1", false))
            {
                arrowRightScaleAnim.enabled = false;
                buttonNewGameAnim.enabled = true;
            }
            else
            {
                // On first run only the arrow animation is turned on; the new-game button
                // animation keeps whatever enabled state the scene gave it.
                arrowRightScaleAnim.enabled = true;
            }
        }

        /// <summary>
        /// Deactives the create new game arrow help.
        /// </summary>
        public void DeactiveCreateNewGameArrowHelp()
        {
            CPlayerPrefsX.SetBool("1", true);
            arrowRightScaleAnim.enabled = false;
            arrowRightScaleAnim.StopPulse();
            buttonNewGameAnim.enabled = true;
        }
        #endregion

    }

}
