/*
 * Keeps player options in player prefs and reads ad and promo timing values from online settings.
 * Each option property writes its assigned value straight to player prefs.
 */
using SolvoTix;

namespace CraftingDead
{
    public class CGameSettings
    {
        #region VARIABLES
        public float minimalSecondsBetweenAds;
        public float startAfterTime;
        public float promoShowAfterAdd;
        public bool adsEnabled;

        #endregion

        #region CONSTRUCTORS

        public CGameSettings()
        {
            // Loads the stored values, falling back to 50 render distance, 40 sensitivity, 0.5
            // volume and blood on. Going through the setters writes each value back, so on a first
            // run the defaults become stored values.
            RenderDistance = CPlayerPrefsX.GetFloat("RenderDistance", 50F);
            TouchSensitivity = CPlayerPrefsX.GetFloat("Sensitivity", 40F);
            MasterVolume = CPlayerPrefsX.GetFloat("MasterVolume", 0.5F);
            BloodEnabled = CPlayerPrefsX.GetBool("BloodEnabled", true);
            ReloadOnlineSettings();
        }
        #endregion

        #region VariablesInternal
        private float _renderDistance;
        private float _touchSensitivity;
        private float _masterVolume;
        private bool _bloodEnabled;
        #endregion
        #region PROPERTIES

        public float RenderDistance
        {
            get { return _renderDistance; }
            set
            {
                _renderDistance = value;
                CPlayerPrefsX.SetFloat("RenderDistance", value);
            }
        }

        public float TouchSensitivity
        {
            get { return _touchSensitivity; }
            set
            {
                _touchSensitivity = value;
                CPlayerPrefsX.SetFloat("Sensitivity", value);
            }
        }

        public float MasterVolume
        {
            get { return _masterVolume; }
            set
            {
                _masterVolume = value;
                CPlayerPrefsX.SetFloat("MasterVolume", value);
            }
        }

        public bool BloodEnabled
        {
            get { return _bloodEnabled; }
            set
            {
                _bloodEnabled = value;
                CPlayerPrefsX.SetBool("BloodEnabled", value);
            }
        }
        #endregion

        #region PUBLIC FUNCTIONS

        public void ReloadOnlineSettings()
        {
            COnlineSettings settings = CSingleton<COnlineSettings>.Instance;
            // Each field keeps the online value when the lookup succeeds. Otherwise a fixed
            // fallback replaces whatever the failed lookup left: 90 seconds between ads, 6 for
            // promo, 1 for start time, and ads enabled.
            if (!settings.FloatSetting("minimalSecondsBetweenAds", out minimalSecondsBetweenAds)) minimalSecondsBetweenAds = 90F;
            if (!settings.FloatSetting("promoShowAfterAdd", out promoShowAfterAdd)) promoShowAfterAdd = 6f;
            if (!settings.FloatSetting("startAfterTime", out startAfterTime)) startAfterTime = 1f;
            if (!settings.BoolSetting("adsEnabled", out adsEnabled)) adsEnabled = true;
        }
        #endregion
    }
}
