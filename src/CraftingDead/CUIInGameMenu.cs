using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUIInGameMenu : CMonoBehaviour
    {
        #region Enumy
        /// <summary>
        /// Enumy reprezentujici stav viditelnosti hud objektu.
        /// </summary>
        public enum EVisibleState
        {
            /// <summary>
            /// Definuje, ze objekt nebyl nastaven, chova se podle aktualniho stavu.
            /// </summary>
            NotSet = 0,
            /// <summary>
            /// Definuje, ze je objekt viditelny.
            /// </summary>
            Visible = 1,
            /// <summary>
            /// Definuje, ze je objekt neviditelny.
            /// </summary>
            Invisible = 2
        }
        #endregion

        #region Promene
        [SerializeField]
        [Tooltip("Povinne. Reference na vsetky menu.")]
        private GameObject[] hudObjects;

        [SerializeField]
        [Tooltip("Pozadie reklamneho banneru")]
        private RectTransform bannerBackground;

        private CInGameManager menuManager;
        /// <summary>
        /// Holds one state per HUD object, matched by index. A new array starts as NotSet
        /// everywhere.
        /// </summary>
        private EVisibleState[] hudObjectsState;
        #endregion
        #region Unity metody
        /// <summary>
        /// Inicializace promenych.
        /// </summary>
        private void Awake()
        {
            CAssert.AutoCheck(this);

            menuManager = CSingleton<CInGameController>.Instance.inGameManager;
            hudObjectsState = new EVisibleState[hudObjects.Length];
        }
        #endregion
        #region Metody
        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka Pausa menu.
        /// Vyvola Pausa menu.
        /// </summary>
        public void ButtonPausaMenuAction()
        {
            // Ignored unless the HUD menu is showing, so a second tap cannot stack a pause over
            // another menu.
            if (menuManager.GetActualMenu() != "InGameMenu")
            {
                return;
            }
            CCraftingDead.EGameMode gameMode = CSingleton<CInGameController>.Instance.gameMode;
            switch (gameMode)
            {
                case CCraftingDead.EGameMode.SurvivalMode:
                case CCraftingDead.EGameMode.CreativeMode:
                case CCraftingDead.EGameMode.EditorMap:
                    menuManager.ShowMenu("PausaMenu", false);
                    break;
                // The POI editor opens its own editor menu in place of the pause menu.
                case CCraftingDead.EGameMode.EditorPoi:
                    menuManager.ShowMenu("EditorMenu", false);
                    break;
            }
        }

        /// <summary>
        /// Metoda, ktera vypne vsechny objekty reprezentujici HUD.
        /// </summary>
        /// <param name="pToggle">Stav viditelnosti HUD.</param>
        public void SetHud(bool pToggle)
        {
            // Sets objects directly and leaves the saved states unchanged, so LoadHudState can
            // restore them later.
            foreach (GameObject hudObject in hudObjects)
            {
                hudObject.SetActive(pToggle);
            }
        }

        /// <summary>
        /// Vypne nebo zapne viditelnost hud objektu.
        /// </summary>
        /// <param name="pObject">bjekt ktery ma byt aktivovan nebo deaktivovan.</param>
        /// <param name="pToggle">Jeli zde object viditelny.</param>
        public void SetHudObject(GameObject pObject, bool pToggle)
        {
            this.SetHudObject(pObject, pToggle ? EVisibleState.Visible : EVisibleState.Invisible);
        }

        /// <summary>
        /// Vypne nebo zapne viditelnost hud objektu.
        /// </summary>
        /// <param name="pObject">Objekt ktery ma byt aktivovan nebo deaktivovan.</param>
        /// <param name="pToggle">Stav viditelnosti</param>
        public void SetHudObject(GameObject pObject, EVisibleState pToggle)
        {
            // Objects not in hudObjects are ignored. The state is stored at the index where the
            // match is found.
            int hudObjectsCount = hudObjects.Length;
            for (int i = 0; i < hudObjectsCount; i++)
            {
                if (pObject == hudObjects[i])
                {
                    pObject.SetActive(this.ConvertEVisibleStateToBool(pObject.activeSelf, pToggle));
                    hudObjectsState[i] = pToggle;
                }
            }
        }

        /// <summary>
        /// Ulozi aktualni nastaveni zobrazovani hud objektu.
        /// </summary>
        public void SaveHudState()
        {

            int hudObjectsCount = hudObjects.Length;
            for (int i = 0; i < hudObjectsCount; i++)
            {
                // Takes the current activeSelf, so NotSet is never stored here.
                hudObjectsState[i] = hudObjects[i].activeSelf ? EVisibleState.Visible : EVisibleState.Invisible;
            }
        }

        /// <summary>
        /// Nahraje a aktivuje stav zobrazovani hud objektu.
        /// </summary>
        /// <param name="pSetIfNotDefined">Nastavi a rozsviti panel, pokud neni definovan.</param>
        public void LoadHudState(bool pSetIfNotDefined = true)
        {
            int hudObjectsCount = hudObjects.Length;
            for (int i = 0; i < hudObjectsCount; i++)
            {
                GameObject hudObject = hudObjects[i];
                // With the default true, an object still NotSet is switched on. With false, it
                // keeps its current state.
                if (pSetIfNotDefined && hudObjectsState[i] == EVisibleState.NotSet)
                {
                    hudObject.SetActive(true);
                    continue;
                }
                hudObject.SetActive(this.ConvertEVisibleStateToBool(hudObject.activeSelf, hudObjectsState[i]));
            }
        }

        /// <summary>
        /// Converzni funkce z EVisibleState na bool.
        /// </summary>
        /// <param name="pActualState">aktualni stav />.</param>
        /// <param name="pVisibleState">EVisibleState stav.</param>
        /// <returns>Booleovska konverze EVisibleState</returns>
        private bool ConvertEVisibleStateToBool(bool pActualState, EVisibleState pVisibleState)
        {
            switch (pVisibleState)
            {
                case EVisibleState.Visible:
                    return true;
                case EVisibleState.Invisible:
                    return false;
                case EVisibleState.NotSet:
                    return pActualState;
            }
            // Reached only with a value outside the enum, and then treated as visible.
            return true;
        }

        /// <summary>
        /// Metoda volana po nactyni banneru.
        /// </summary>
        /// <param name="pBannerSize">Velikost banneru.</param>
        public void OnBannerLoaded(Vector2 pBannerSize)
        {
            // The pixel height is scaled to a 768 unit reference height. For example, 100 px on a
            // 1536 px screen gives 50.
            float bannerHeight = (pBannerSize.y / Screen.height) * 768;
            RectTransform rectTransform = this.transform as RectTransform;
            // Lowers the top edge of this panel by the banner height so the HUD sits below the
            // banner.
            rectTransform.offsetMax = new Vector2(rectTransform.offsetMax.x, -bannerHeight);
            Vector2 size = bannerBackground.sizeDelta;
            size.y = bannerHeight;
            bannerBackground.sizeDelta = size;
            bannerBackground.gameObject.SetActive(true);
        }
        #endregion
    }
}
