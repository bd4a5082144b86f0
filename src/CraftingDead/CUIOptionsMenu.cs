using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    /// <summary>
    /// Ui komponenta hry reprezentujici herni menu pri vyvolani z pocatecni obrazovky videni nastaveni.
    /// </summary>
    public class CUIOptionsMenu : CMonoBehaviour
    {
        #region Promene
        [SerializeField]
        [Tooltip("Posuvnik vzdalenosti vykreslovani")]
        private Slider renderDistanceSlider;

        [SerializeField]
        [Tooltip("Posuvnik citlivosti otaceni")]
        private Slider sensitivitySlider;

        [SerializeField]
        [Tooltip("Posuvnik hlasitosti zvuku")]
        private Slider soundVolumeSlider;

        [SerializeField]
        [Tooltip("Checkbox povoleni efektu krve")]
        private Toggle bloodEnabled;

        [SerializeField]
        [Tooltip("Bylo menu vyvolano ze hry?")]
        private bool inGame;
        #endregion

        #region Properties
        /// <summary>
        /// Zkratka k soundManager.
        /// </summary>
        private CSoundManager soundManager
        {
            get
            {
                return CSingleton<CCraftingDead>.Instance.soundManager;
            }
        }

        /// <summary>
        /// Manazer menu, v zavislosti, zda bylo menu vyvolano v main lobby ci in game.
        /// </summary>
        private CMenuManager menuManager
        {
            get
            {
                if (inGame)
                {
                    return CSingleton<CInGameController>.Instance.inGameManager;
                }
                return CSingleton<CMainGameController>.Instance.MenuManager;
            }
        }
        #endregion

        #region Unity metody
        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        private void OnEnable()
        {
            CCraftingDead craftingDead = CSingleton<CCraftingDead>.Instance;
            // Settings keep the distance at ten times the slider value. For example, 60 becomes 6.
            this.renderDistanceSlider.value = craftingDead.settings.RenderDistance / 10;
            this.sensitivitySlider.value = craftingDead.settings.TouchSensitivity;
            this.soundVolumeSlider.value = craftingDead.settings.MasterVolume;
            this.bloodEnabled.isOn = craftingDead.settings.BloodEnabled;
        }
        #endregion
        #region Metody
        /// <summary>
        /// Metoda je volanna po kliku na tlacitko Zpet.
        /// Zavre herni menu.
        /// </summary>
        public void ButtonBack()
        {
            menuManager.CloseActualMenu(true);
        }

        /// <summary>
        /// Metoda, ktera je zavolana pri posunuti slideru a reprezentuje vzdalenost vykreslovani.
        /// Nastavi a ulozi aktualni vzdalenost vykreslovani.
        /// </summary>
        /// <param name="value">Hodnota slideru.</param>
        public void SliderRenderDistanceMove(float value)
        {
            // The inverse of the division in OnEnable, so 0.5 is stored as 5.
            CSingleton<CCraftingDead>.Instance.settings.RenderDistance = value * 10;
            // Only in game is the new value applied right away; from the main menu it is only
            // stored.
            if (inGame)
            {
                CSingleton<CInGameController>.Instance.ApplyRenderDistance();
            }
        }

        /// <summary>
        /// Metoda, ktera je zavolana pri posunuti slideru a reprezentuje citlivost otoceni pri hrani.
        /// Nastavi a ulozi aktualni citlivost otoceni pri hrani.
        /// </summary>
        /// <param name="value">Hodnota slideru.</param>
        public void SliderSensitivityMove(float value)
        {
            CSingleton<CCraftingDead>.Instance.settings.TouchSensitivity = value;
            if (inGame)
            {
                CSingleton<CInGameController>.Instance.ApplySensitivity();
            }
        }

        /// <summary>
        /// Metoda, ktera je zavolana pri posunuti slideru a reprezentuje hlasitost zvuku.
        /// Nastavi a ulozi aktualni hlasitost zvuku.
        /// </summary>
        /// <param name="value">Hodnota slideru.</param>
        public void SliderSoundVolumeMove(float value)
        {
            // Both the stored setting and the live sound manager volume are updated.
            CSingleton<CCraftingDead>.Instance.settings.MasterVolume = value;
            soundManager.MasterVolume = value;
        }

        /// <summary>
        /// Metoda, ktera je zavolana pri stisknuti tlacitka Blood.
        /// Nastavi, zda se ma zobrazovat efekt krve.
        /// /// </summary>
        public void ToggleBloodEnabled()
        {
            // Reads the toggle's state rather than taking a parameter, so it must be wired to that
            // toggle.
            CSingleton<CCraftingDead>.Instance.settings.BloodEnabled = bloodEnabled.isOn;
        }
        #endregion

    }
}
