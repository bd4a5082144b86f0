/*
 * Main-menu singleton that holds the menu manager and help controller for other components to
 * reach. On start it sends the first-start and MainMenu analytics hits and calls StopMusic.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Trida, reprezentujici hlavni herni controller.
    /// </summary>
    public class CMainGameController : CSingleton<CMainGameController>
    {
        #region Promene
        /// <summary>
        /// Read by other components, for example the options menu when it is opened outside a game.
        /// </summary>
        [Tooltip("Povinne. Reference na hlavni menu manger")]
        public CMenuManager MenuManager;

        [Tooltip("Povinne. Reference na help controller")]
        public CHelperMenuController helpController;

        [Tooltip("Reference na hlavni kameru, ktera se bude pohybovat")]
        [SerializeField]
        private CCameraShaker mainCamera;
        #endregion

        #region Unity metody
        void Start()
        {

            CSingleton<CCraftingDead>.Instance.ga.FirstStartGameHit();
            CSingleton<CCraftingDead>.Instance.ga.SendScreenHit("MainMenu");
            CSingleton<CCraftingDead>.Instance.soundManager.StopMusic();
        }
        #endregion

    }

}
