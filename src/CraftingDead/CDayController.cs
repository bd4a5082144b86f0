/*
 * Runs the day/night cycle: a 24-hour in-game clock mapped onto real seconds. One delta, from 0
 * for day to 1 for night, drives fog, ambient light, the chunk lightmap offset, the skybox blend
 * and sun intensity. Awake fixes the durations. Start derives the 7:00 and 21:00 boundaries,
 * applies the initial state through Init and disables the component, so the clock only advances
 * after StartTimer enables Update. Each unpaused frame advances the seconds and flips isDay at the
 * boundaries, which fires the music, NPC and analytics events. It also animates the dawn and dusk
 * windows and rewrites the clock text once per in-game minute.
 */
namespace CraftingDead
{
    using SolvoTix;
    using System;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class CDayController : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Skybox musi pouzivat shader SkyboxCubeBlended")]
        [SerializeField]
        private Material skybox;

        [Tooltip("Material, ktory ma Main Color")]
        [SerializeField]
        private Material chunkMaterial;

        [Tooltip("Material, ktory ma Main Color")]
        [SerializeField]
        private Material chunkTransparentMaterial;

        [Tooltip("Zadava TEXT kde bude informace ohledně dne/noci")]
        [SerializeField]
        private UI.Text uiText;

        [Tooltip("Zadava gameobject Night Begins textu")]
        [SerializeField]
        private CFadeImageComponent nightBeginsFadeComponent;

        [Tooltip("Slnko")]
        [SerializeField]
        public CSun sun;
        #endregion Serialized Fields

        #region Fields

        [Tooltip("Koncova barva mlhy pres den")]
        [SerializeField]
        private Color FogColorDay = new Color(178f / 255f, 205f / 255f, 215f / 255f);

        [Tooltip("Koncova barva mlhy v noci")]
        [SerializeField]
        private Color FogColorNight = new Color(9f / 255f, 7f / 255f, 17f / 255f);

        private CInGameController gameController;

        private TimeSpan lastUiTime;

        private float dayStartSeconds;

        private float nightStartSeconds;

        private float dayRealSecondsDuration;

        private float nightRealSecondsDuration;

        private string dayCache;

        private string nightCache;

        /// <summary>
        /// Minutes since midnight: dawn animates from 5:00 to 7:00 and dusk from 19:00 to 21:00.
        /// </summary>
        private const int dayStartAnimEndMins = 420;
        private const int dayStartAnimStartMins = 300;
        private const int nightStartAnimEndMins = 1260;
        private const int nightStartAnimStartMins = 1140;

        /// <summary>
        /// Selects the tint SetAmbientColor applies; Unknown gives plain grey for an instant state
        /// set by Init.
        /// </summary>
        private enum Transition
        {
            Unknown, NightToDay, DayToNight
        }

        #endregion Fields

        #region Properties

        public bool isDay { get; private set; }
        public bool isNight => !this.isDay;
        /// <summary>
        /// Real seconds in one full 24-hour cycle.
        /// </summary>
        public float totalSeconds { get; private set; }
        /// <summary>
        /// Real seconds elapsed since in-game midnight, in the range 0 to totalSeconds.
        /// </summary>
        public float seconds { get; private set; }
        public int dayCount { get; private set; }
        /// <summary>
        /// Scales real seconds to a clock time; with the default 514.29-second cycle, seconds 150
        /// maps to 25200 s, which is 7:00.
        /// </summary>
        public TimeSpan timeSpan => TimeSpan.FromSeconds(86400f * this.seconds / this.totalSeconds);
        public string dayStage => (this.isDay ? this.dayCache : this.nightCache);

        /// <summary>
        /// Fraction of the current day or night stage already elapsed, from 0 to 1.
        /// </summary>
        public float dayStagePercentage
        {
            get
            {
                if (this.isDay)
                {
                    return (this.seconds - this.dayStartSeconds) / this.dayRealSecondsDuration;
                }
                else if (this.seconds > this.nightStartSeconds)
                {
                    return (this.seconds - this.nightStartSeconds) / this.nightRealSecondsDuration;
                }
                else
                {
                    // Night spans midnight, so after the wrap the elapsed part adds the seconds
                    // before midnight. Example: seconds 50 gives (514.29 + 50 - 450) / 214.29 ≈
                    // 0.53.
                    return (this.totalSeconds + this.seconds - this.nightStartSeconds) / this.nightRealSecondsDuration;
                }
            }
        }

        #endregion Properties

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);

            this.gameController = CSingleton<CInGameController>.Instance;
            this.dayCache = CSingleton<CTranslation>.Instance.GetText("DayController.Day");
            this.nightCache = CSingleton<CTranslation>.Instance.GetText("DayController.Night");

            var debugSettings = CScriptableSingleton<CConfigDebug>.Instance.dayNight;

            var isEnabled = debugSettings.enabled;

            // Day covers 14 in-game hours, 7:00 to 21:00, and night the other 10.
            var dayHours = 14;
            var nightHours = 24 - dayHours;

            this.dayRealSecondsDuration = 300f;

            if (isEnabled && debugSettings.quickDay)
            {
                this.dayRealSecondsDuration = 10f;
            }

            // Night keeps the same real-seconds-per-hour rate as day: 300 * 10 / 14 ≈ 214.29, for
            // a 514.29-second cycle.
            this.nightRealSecondsDuration = this.dayRealSecondsDuration * nightHours / dayHours;
            this.totalSeconds = this.dayRealSecondsDuration + this.nightRealSecondsDuration;
        }

        private void Start()
        {
            var debugSettings = CScriptableSingleton<CConfigDebug>.Instance.dayNight;

            var isEnabled = debugSettings.enabled;

            // With the default durations these come to 150 and 450 seconds, exactly 300 real
            // seconds of day between them.
            this.dayStartSeconds = this.totalSeconds * 7 / 24;
            this.nightStartSeconds = this.totalSeconds * 21 / 24;

            float initialSeconds;
            bool initialIsDay;
            int dayCount;

            if (isEnabled)
            {
                dayCount = debugSettings.dayCount;

                if (debugSettings.nonstopDay)
                {
                    // Midway between the boundaries, 300 seconds by default, which is 14:00.
                    initialSeconds = (this.dayStartSeconds + this.nightStartSeconds) / 2;
                    initialIsDay = true;
                }
                else if (debugSettings.nonstopNight)
                {
                    // Zero seconds is midnight, deep in the night.
                    initialSeconds = 0;
                    initialIsDay = false;
                }
                else
                {
                    initialSeconds = this.dayStartSeconds;
                    initialIsDay = true;
                }
            }
            else
            {
                initialSeconds = this.dayStartSeconds;
                initialIsDay = true;

                dayCount = 1;
            }

            this.Init(initialSeconds, initialIsDay, dayCount);
            // Disabled so Update does not run until StartTimer is called.
            this.enabled = false;
        }

        /// <summary>
        /// Sets the clock directly and snaps the environment to full day or full night without the
        /// transition tint, then starts the matching music.
        /// </summary>
        public void Init(float pSeconds, bool pIsDay, int pDayCount)
        {
            this.seconds = pSeconds;
            this.isDay = pIsDay;
            this.dayCount = pDayCount;

            if (this.isDay)
            {
                this.SetEnvironmentValues(0, Transition.Unknown);

                CSingleton<CCraftingDead>.Instance.soundManager.PlayMusic(EMusic.Day);
            }
            else
            {
                this.SetEnvironmentValues(1f, Transition.Unknown);

                CSingleton<CCraftingDead>.Instance.soundManager.PlayMusic(EMusic.Night);
            }
        }

        public void StartTimer()
        {
            var debugSettings = CScriptableSingleton<CConfigDebug>.Instance.dayNight;

            var isEnabled = debugSettings.enabled;

            // In the debug nonstop modes the timer is never enabled, so the clock stays where
            // Start put it.
            if (isEnabled && (debugSettings.nonstopDay || debugSettings.nonstopNight))
            {
                return;
            }

            this.enabled = true;
            this.sun.gameObject.SetActive(true);
        }

        public void StopTimer()
        {
            this.enabled = false;
            this.sun.gameObject.SetActive(false);
        }

        private void OnDestroy()
        {
            // Resets the shared materials and skybox to the day values when the component is
            // destroyed.
            this.SetMaterialColors(0);
        }

        private void Update()
        {
            if (CInGameController.Instance.paused)
            {
                return;
            }

            this.TimeLoop();
            this.DayNightTransition();
            this.UpdateUI();
        }

        private void TimeLoop()
        {
            // Advances by real frame time, so the paused check in Update is what freezes the
            // clock.
            this.seconds += Time.deltaTime;

            if (this.isDay)
            {
                if (this.seconds > this.nightStartSeconds)
                {
                    this.isDay = false;
                    this.OnNightStart();
                }
            }
            else
            {
                // The wrap past midnight is handled only in the night branch, because day ends at
                // nightStartSeconds, before the cycle ends.
                if (this.seconds > this.totalSeconds)
                {
                    this.seconds -= this.totalSeconds;
                }

                // Night ends once seconds passes dayStartSeconds after the wrap; the upper bound
                // keeps the night stretch before midnight from counting as day.
                if (this.seconds > this.dayStartSeconds && this.seconds < this.nightStartSeconds)
                {
                    this.isDay = true;
                    this.dayCount++;
                    this.OnDayStart();
                }
            }
        }

        private void DayNightTransition()
        {
            var debugSettings = CScriptableSingleton<CConfigDebug>.Instance.dayNight;

            var isEnabled = debugSettings.enabled;

            if (isEnabled && (debugSettings.nonstopDay || debugSettings.nonstopNight))
            {
                return;
            }

            var time = this.timeSpan;
            var currentMinute = (time.Hours * 60) + time.Minutes;

            // Dawn delta falls from 1 to 0. Example: 6:00 is minute 360, so (420 - 360) / 120 =
            // 0.5. Outside both windows nothing is set, so the last values stay in place.
            if (currentMinute >= dayStartAnimStartMins && currentMinute <= dayStartAnimEndMins)
            {
                var delta = (dayStartAnimEndMins - currentMinute) / 120f;
                this.SetEnvironmentValues(delta, Transition.NightToDay);
            }
            else if (currentMinute >= nightStartAnimStartMins && currentMinute <= nightStartAnimEndMins)
            {
                // Dusk delta rises from 0 to 1. Example: 20:30 is minute 1230, giving 1 - 30/120 =
                // 0.75.
                var delta = 1 - ((nightStartAnimEndMins - currentMinute) / 120f);
                this.SetEnvironmentValues(delta, Transition.DayToNight);
            }
        }

        private void SetEnvironmentValues(float pDelta, Transition pTransition = Transition.Unknown)
        {
            this.SetFogColor(pDelta);
            this.SetAmbientColor(pDelta, pTransition);
            this.SetMaterialColors(pDelta);

            this.sun.SetIntensity(pDelta);
        }

        private void SetFogColor(float delta) => RenderSettings.fogColor = Color.Lerp(this.FogColorDay, this.FogColorNight, delta);

        private void SetAmbientColor(float delta, Transition pTransition = Transition.Unknown)
        {
            // Maps delta 0 to brightness 0.8 and delta 1 to 0.1. Example: delta 0.5 gives 0.45.
            delta = 0.8f - delta * 0.7f;

            switch (pTransition)
            {
                case Transition.Unknown:
                    RenderSettings.ambientSkyColor = new Color(delta, delta, delta);
                    break;

                case Transition.NightToDay:
                    // Dawn tints blue: with brightness 0.45 the blue channel is 0.585, capped at
                    // 0.8.
                    var blue = Math.Min(delta * 1.3f, 0.8f);
                    RenderSettings.ambientSkyColor = new Color(delta, delta, blue);
                    break;

                case Transition.DayToNight:
                    // Dusk tints red: with brightness 0.45 green and blue are about 0.346, with a
                    // floor of 0.1.
                    var greenAndBlue = Math.Max(delta / 1.3f, 0.1f);
                    RenderSettings.ambientSkyColor = new Color(delta, greenAndBlue, greenAndBlue);
                    break;
            }
        }

        public Vector2 GetCurrentLightMapOffset()
        {
            // Reports the offset for a full day or full night only, ignoring any dawn or dusk
            // blend in progress.
            return GetLightMapOffset(this.isDay ? 0 : 1);
        }

        private Vector2 GetLightMapOffset(float delta)
        {
            // Offset x is 0.7 at full day and 0 at full night.
            return new Vector2((1 - delta) * 0.7f, 0);
        }

        private void SetMaterialColors(float delta)
        {
            var offset = this.GetLightMapOffset(delta);

            this.chunkMaterial.SetTextureOffset("_LightMap", offset);
            this.chunkTransparentMaterial.SetTextureOffset("_LightMap", offset);

            this.skybox.SetFloat("_Blend", delta);
        }

        private void UpdateUI()
        {
            var time = this.timeSpan;

            // Only the minute is compared, so the text is rebuilt at most once per in-game minute.
            // During the default day one minute is about 0.36 real seconds.
            if (time.Minutes != this.lastUiTime.Minutes)
            {
                // Clock text shows hours, minutes, the translated stage name and the day count.
                this.uiText.text = CStringBuilder.Instance.ToString(CString.NUMBER[time.Hours], ":", CString.NUMBER[time.Minutes], " ", this.dayStage, " ", this.dayCount.ToString());
                this.lastUiTime = time;
            }
        }

        private void OnDayStart()
        {
            CDebug.Log("Day started");
            this.gameController.npcManager.OnDayStart();

            CSingleton<CCraftingDead>.Instance.soundManager.PlayMusic(EMusic.Day);
            this.gameController.playerManager.audioHandle.PlaySound(EAmbientSound.DayStart);

            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(
              new EventHitBuilder()
                .SetEventCategory("DayController")
                .SetEventAction("NewDay")
                .SetEventLabel(this.dayCount.ToString())
                .SetEventValue(0)
              );
        }

        private void OnNightStart()
        {
            CDebug.Log("Night started");
            this.gameController.npcManager.OnNightStart();

            CSingleton<CCraftingDead>.Instance.soundManager.PlayMusic(EMusic.Night);
            this.gameController.playerManager.audioHandle.PlaySound(EAmbientSound.NightStart);

            // Shows the night-begins banner for 3 seconds.
            this.StartCoroutine(this.NightBeginsTextCoroutine(3f));
        }

        private System.Collections.IEnumerator NightBeginsTextCoroutine(float pDuration)
        {
            this.nightBeginsFadeComponent.ShowFade();
            yield return new WaitForSeconds(pDuration);
            this.nightBeginsFadeComponent.HideFade();
        }

        public void OnLanguageChange()
        {
            // Only refreshes the cached labels; the clock text picks them up the next time the
            // minute changes.
            this.dayCache = CSingleton<CTranslation>.Instance.GetText("DayController.Day");
            this.nightCache = CSingleton<CTranslation>.Instance.GetText("DayController.Night");
        }

        #endregion Unity Callback Methods
    }
}
