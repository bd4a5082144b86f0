/*
 * Holds game-wide session state on a singleton: the chosen game mode, texture pack, world name and
 * startup flags. It also holds the services created in Init, such as storage, settings, sound and
 * thread control. Scene changes go through four fixed scene names, and SetNewGame and LoadGame
 * prepare what the next game scene starts with.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CraftingDead
{
    [CSingleton("Singletons/#CCraftingDead", true)]
    public class CCraftingDead : CSingleton<CCraftingDead>
    {
        #region VARIABLES PUBLIC
        public bool wasLoadingMapSet = false;
        #endregion
        #region ENUMS
        public enum EGameMode
        {
            SurvivalMode, CreativeMode, EditorPoi, EditorMap, None
        }
        #endregion

        #region STATIC
        public static string mainMenuSceneName = "MainMenu";
        public static string mainGameSceneName = "MainGame";
        public static string mainCSMenuSceneName = "MainMenuCS";
        public static string mainCSGameSceneName = "MainGameCS";
        #endregion

        #region PROPERTIES
        public CStorage storage { get; private set; }
        public CFacebook facebook { get; private set; }
        public CThreadController threadManager { get; private set; }
        public EGameMode gameMode { get; private set; }
        public CTexturePackManager.ETexturePack selectedTexturePack { get; set; }
        public string worldName { get; private set; }
        public bool loadAtStartup { get; private set; }
        public bool firstStartHelpShown { get; private set; }
        public CGameSettings settings { get; private set; }
        public CAdController adController { get; private set; }
        public CSoundManager soundManager { get; private set; }
        public CGoogleAnalytics ga { get { return CGoogleAnalytics.Instance; } }
        #endregion

        #region FUNCTIONS PUBLIC

        /// <summary>
        /// Debug config values win unless they are None, in which case survival mode and the normal
        /// texture pack are used.
        /// </summary>
        protected override void Init()
        {
            CTranslation.Instance.SetLanguage("en");
            gameMode = CConfigDebug.Instance.gameMode;
            if (gameMode == EGameMode.None)
            {
                gameMode = EGameMode.SurvivalMode;
            }
            selectedTexturePack = CConfigDebug.Instance.texturePack;
            if (selectedTexturePack == CTexturePackManager.ETexturePack.None)
            {
                selectedTexturePack = CTexturePackManager.ETexturePack.Normal;
            }

            // settings must exist before the sound manager's MasterVolume is assigned below, and
            // soundManager.Init runs before its Debug flag and volume are set.
            settings = new CGameSettings();
            adController = gameObject.GetComponent<CAdController>();
            threadManager = gameObject.GetComponent<CThreadController>().StartAsyncThread();
            soundManager = gameObject.GetComponent<CSoundManager>();
            firstStartHelpShown = false;
            // A random name uses UnityEngine.Random's integer Range, which excludes the upper
            // bound and gives names such as World_483920; otherwise the translated default world
            // name is used.
            worldName = CConfigDebug.Instance.randomWorldName ? "World_" + Random.Range(0, int.MaxValue) : CTranslation.Instance.GetText("CreateNewGameMenu.DefaultWorld");
            facebook = new CFacebook().Init();
            storage = new CStorage();
            soundManager.Init(this);
            soundManager.Debug = CConfigDebug.Instance.soundLogging;
            soundManager.MasterVolume = settings.MasterVolume;
            EnableDebugLogging();

            CPromoManager.Instance.SetResponseParser(new CLinqPromoResponseParser());
            CPromoManager.Instance.SetHitPeriodHours(6);
            // Until the promo refresh completes, settings keeps the values its constructor already
            // loaded.
            RefreshOnlineSettings();
        }

        /// <summary>
        /// settings are reloaded only inside the RefreshInfo callback, and then the optional action
        /// runs; with no action passed, only the reload happens.
        /// </summary>
        public void RefreshOnlineSettings(System.Action onFinishedAction = null)
        {
            CPromoManager.Instance.RefreshInfo(() =>
            {
                settings.ReloadOnlineSettings();
                if (onFinishedAction != null) onFinishedAction();
            });
        }

        private void OnApplicationFocus(bool focusStatus)
        {
            // Player prefs are written out whenever the app loses focus; regaining focus does
            // nothing.
            if (!focusStatus)
                CPlayerPrefsX.Save();
        }

        public void OnGameLoaded(EGameMode pGameMode)
        {
            gameMode = pGameMode;
        }

        private void EnableDebugLogging()
        {
            string[] categories = CConfigDebug.Instance.loggingCategories;
            foreach (string category in categories)
            {
                CDebug.SetEnableLogging(category, true);
            }
        }

        public void LoadMainMenuScene()
        {
            SceneManager.LoadScene(mainMenuSceneName);
        }

        public void LoadGameScene()
        {
            SceneManager.LoadScene(mainGameSceneName);
        }

        public void LoadCSMenuScene()
        {
            SceneManager.LoadScene(mainCSMenuSceneName);
        }

        public void LoadCSGameScene()
        {
            SceneManager.LoadScene(mainCSGameSceneName);
        }

        /// <summary>
        /// Prepares a fresh world: loadAtStartup is cleared, while firstStartHelpShown is left as
        /// it was.
        /// </summary>
        public void SetNewGame(EGameMode pGameMode, string pWorldName, CTexturePackManager.ETexturePack pTexturePack = CTexturePackManager.ETexturePack.Normal)
        {
            gameMode = pGameMode;
            selectedTexturePack = pTexturePack;
            worldName = pWorldName;
            loadAtStartup = false;
        }

        /// <summary>
        /// Marks an existing world to be loaded and treats the first-start help as already shown.
        /// When called after SetNewGame, as the map loader does, it turns loadAtStartup back to
        /// true.
        /// </summary>
        public void LoadGame(string pWorldName)
        {
            worldName = pWorldName;
            loadAtStartup = true;
            firstStartHelpShown = true;
        }

        public void SetFirstStartHelpShown()
        {
            firstStartHelpShown = true;
        }

        #endregion
    }
}
