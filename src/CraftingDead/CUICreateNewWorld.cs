using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{

    /// <summary>
    /// Obsluhuje UI pro zalození nového světa
    /// </summary>
    public class CUICreateNewWorld : CMonoBehaviour
    {
        /// <summary>
        /// Povinne. Reference na radiobutton.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na radiobutton.")]
        private Toggle toggleCreative = null;

        /// <summary>
        /// Povinne. Reference na radiobutton.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na radiobutton.")]
        private Toggle toggleSurvival = null;

        /// <summary>
        /// Povinne. Reference na worldname text.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na worldname text.")]
        private Text worldNameText = null;

        /// <summary>
        /// Povinne. Reference na worldname placeholder.
        /// </summary>
        [SerializeField]
        [Tooltip("Povinne. Reference na worldname placeholder.")]
        private Text worldNamePlaceholder = null;

        /// <summary>
        /// Loading screen placeholder
        /// </summary>
        [SerializeField]
        [Tooltip("Loading screen placeholder")]
        private CUILoadingScreen loadingScreen = null;

        [SerializeField]
        [Tooltip("Reference na objekt ovladajici vyber textur packu")]
        private CTexturePackManager texturePackManager = null;

        /// <summary>
        /// Herni mod nove vytvareneho sveta.
        /// </summary>
        public CCraftingDead.EGameMode selectedGameMode { get { return toggleSurvival.isOn ? CCraftingDead.EGameMode.SurvivalMode : CCraftingDead.EGameMode.CreativeMode; } }

        /// <summary>
        /// Awake, kontrola referenci a nastaveni placeholderu nazvu sveta
        /// </summary>
        private void Awake()
        {
            CAssert.AutoCheck(this);
            worldNamePlaceholder.text = CSingleton<CTranslation>.Instance.GetText("CreateNewGameMenu.DefaultWorld");
        }

        /// <summary>
        /// Event pro zmacknuti buttonu pro zacatek nove hry.
        /// </summary>
        public void ButtonNewGameAction()
        {
            // An empty world name falls back to a fixed English name, not the translated
            // placeholder text.
            string lWorldName = string.IsNullOrEmpty(worldNameText.text) ? "Default World" : worldNameText.text;
            CTexturePack lTexturePack = texturePackManager.GetActualTexturePack();
            // With no texture pack configured, the game starts with the Normal pack, and the
            // analytics label below reports Normal as well.
            if (lTexturePack != null)
            {
                CSingleton<CCraftingDead>.Instance.SetNewGame(selectedGameMode, lWorldName, lTexturePack.namePack);
            }
            else
            {
                CSingleton<CCraftingDead>.Instance.SetNewGame(selectedGameMode, lWorldName, CTexturePackManager.ETexturePack.Normal);
            }
            // The loading screen is shown before the scene load is requested, so it covers the
            // switch of scenes.
            loadingScreen.Show();
            CSingleton<CCraftingDead>.Instance.LoadGameScene();

            // Statistika
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder().SetEventCategory("Game").SetEventAction("Create New Game").SetEventLabel(selectedGameMode.ToString()));
            // This label repeats the same null fallback as the pack choice above, so the reported
            // pack matches the one passed to SetNewGame.
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder().SetEventCategory("Game").SetEventAction("Texture pack").SetEventLabel((lTexturePack != null) ? lTexturePack.namePack.ToString() : CTexturePackManager.ETexturePack.Normal.ToString()));
        }

        /// <summary>
        /// Event pro zmacknuti buttonu pro navrat zpet do menu.
        /// </summary>
        public void ButtonBackAction()
        {
            CSingleton<CMainGameController>.Instance.MenuManager.CloseActualMenu();
        }
    }
}
