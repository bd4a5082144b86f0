using System;
using System.Collections;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using CielaSpike;
using System.Linq;
using GoogleMobileAds.Api;

namespace CraftingDead
{
    #region Display-Ads

    /// <summary>
    /// Ad controller
    /// </summary>
    public class CAdController : MonoBehaviour
    {
        /// <summary>
        /// Reference to AdMob.
        /// </summary>
        private AdMob adMob;
        /// <summary>
        /// Reference to AdColony.
        /// </summary>
        private AdColonyAds adColony;
        /// <summary>
        /// Actual AdSize object;
        /// </summary>
        private AdSize adMobBannerSize;
        /// <summary>
        /// Supersonic for video ads.
        /// </summary>
        private SupersonicAds supersonic;

        /// <summary>
        /// States of ad manager.
        /// </summary>
        private enum EState
        {
            /// <summary>
            /// Ad manager is disabled.
            /// </summary>
            Disabled,
            /// <summary>
            /// Minimal wait time between ad shows.
            /// </summary>
            InitialWaiting,
            /// <summary>
            /// Waiting random (defined) time between ad shows.
            /// </summary>
            WaitingBetweenAds
        }

        /// <summary>
        /// Actual state.
        /// </summary>
        private EState state;
        /// <summary>
        /// Timer for wait.
        /// </summary>
        private float time;
        /// <summary>
        /// Actual device dpi.
        /// </summary>
        private float dpi;

        ///<summary>
        ///The banner size in dp. This is the actual size that the banner will be. Create a banner with the same dimensions to display it properly.
        ///</summary>
        public AdSize BannerSizeDp
        {
            // This is the size in dp, worked out once in Awake from the screen width and dpi.
            get { return adMobBannerSize; }
        }

        ///<summary>
        ///The banner size in px. This is the actual size that the banner will be after being rendered in the device.
        ///</summary>
        public Vector2 BannerSizePx
        {
            // dp converts to px by dpi / 160. For example, a 50 dp high banner at 320 dpi is 100
            // px.
            get { return new Vector2(adMobBannerSize.Width * dpi / 160.0f, adMobBannerSize.Height * dpi / 160.0f); }
        }

        #region Held data

        /// <summary>
        /// Time of last ad displayed.
        /// </summary>
        float lastAdTime;

        /// <summary>
        /// Counts ad from last promo.
        /// </summary>
        int adShownCnt;

        /// <summary>
        /// An ad coroutine waits for the interstitial to load; no second one starts meanwhile.
        /// </summary>
        bool adWaitingForLoad;

        /// <summary>
        /// Is game in area it can start.
        /// </summary>
        public bool alreadyInGame;

        #endregion

        /// <summary>
        /// Initialize instances.
        /// </summary>
        public void Awake()
        {
            // ad values
            lastAdTime = CPlayerPrefsX.GetFloat("lastAdTime", 0f);
            // dpi is clamped to 25..1000, so a reported 0 or an extreme value cannot break the
            // divisions below.
            dpi = Mathf.Clamp(Screen.dpi, 25, 1000);

            adColony = new AdColonyAds();
            adMob = new AdMob();
            // The banner size needs dpi, so it must be calculated after dpi is set.
            adMobBannerSize = CalculateAdSize();
            supersonic = new SupersonicAds();
            adMob.CreateInterstitialAd();
        }

        /// <summary>
        /// Updates ad onfiguration and start displaying ads.
        /// </summary>
        private void Start()
        {
            SetAdsState(CSingleton<CCraftingDead>.Instance.settings.adsEnabled && alreadyInGame);
            // Ads are applied with local settings first, then applied again once the online
            // settings arrive.
            CSingleton<CCraftingDead>.Instance.RefreshOnlineSettings(() => 
                SetAdsState(CSingleton<CCraftingDead>.Instance.settings.adsEnabled && alreadyInGame));
        }

        /// <summary>
        /// Calculates banner size.
        /// </summary>
        /// <returns>Banner size.</returns>
        private AdSize CalculateAdSize()
        {
            // Example: a screen 1080 px wide at 480 dpi gives 360 dp wide. The height is 18000 /
            // 480 = 37, which is snapped to 32.
            int widthDP = (int)(Screen.width * 160.0f / dpi);
            int bannerHeight = (int)(18000f / dpi);

            // The height is snapped to 24, 32 or 50 dp. Below 32 gives 24, below 50 gives 32, and
            // everything else gives 50.
            if (bannerHeight < 32)
            {
                bannerHeight = 24;
            }
            else if (bannerHeight < 50)
            {
                bannerHeight = 32;
            }
            else
            {
                bannerHeight = 50;
            }

            return new AdSize(widthDP, bannerHeight);
        }

        /// <summary>
        /// Sets ads state. True to enable, false to disable.
        /// </summary>
        /// <param name="pState">State to set.</param>
        public void SetAdsState(bool pState)
        {
            if (pState)
            {
                StartDisplayingAds(); 
            }
            else
            {
                StopDisplayingAds();
            }
        }

        /// <summary>
        /// Marks the game as running and starts displaying ads.
        /// </summary>
        public void SetInGame()
        {
            alreadyInGame = true;
            StartDisplayingAds();
        }

        /// <summary>
        /// Starts displaying ads. This method can be called after StopDisplayingAds was called.
        /// </summary>
        public void StartDisplayingAds()
        {
            // Ads turned off in settings or in debug make this call do nothing; the state is left
            // unchanged.
            if (!CSingleton<CCraftingDead>.Instance.settings.adsEnabled || CScriptableSingleton<CConfigDebug>.Instance.noShowInterstitialAds)
            {
                return;
            }

            // Check if time wait first or not.
            if (lastAdTime == -1)
            {
                state = EState.WaitingBetweenAds;
            }
            else if (state == EState.Disabled)
            {
                // Only the Disabled state goes back to the initial wait, so a call while already
                // running does not restart the timers.
                state = EState.InitialWaiting;
            }

            ShowBanner();
        }

        /// <summary>
        /// Stop displaying ads. You can restart it using StartDisplayingAds.
        /// </summary>
        public void StopDisplayingAds()
        {
            // lastAdTime is kept, so a later start goes on with the wait loaded or saved before.
            state = EState.Disabled;

            HideBanner();
        }

        /// <summary>
        /// Updates states and works according them.
        /// </summary>
        private void Update()
        {
            if (!CSingleton<CCraftingDead>.Instance.settings.adsEnabled || CScriptableSingleton<CConfigDebug>.Instance.noShowInterstitialAds)
            {
                return;
            }

            switch (state)
            {
                case EState.Disabled:
                    break;
                case EState.InitialWaiting:
                    #region InitialWaiting

                    // During the first wait, startAfterTime minus the play time already counted is
                    // used. Example: 300 - 120 = 180 seconds left. After that, the wait is
                    // minimalSecondsBetweenAds.
                    float timeToWait = (lastAdTime >= 0) ? 
                        CSingleton<CCraftingDead>.Instance.settings.startAfterTime - lastAdTime :
                        CSingleton<CCraftingDead>.Instance.settings.minimalSecondsBetweenAds;
                    // Unscaled time keeps the timer running while the game's timeScale is slowed
                    // or stopped.
                    time += Time.unscaledDeltaTime;
                    if (time >= timeToWait)
                    {
                        time = 0F;
                        state = EState.WaitingBetweenAds;
                        if (lastAdTime >= 0)
                        {
                            lastAdTime = -1;
                            // -1 is saved so that later sessions skip the first wait.
                            CPlayerPrefsX.SetFloat("lastAdTime", lastAdTime);
                        }
                    }
                    else if (lastAdTime >= 0 && !CSingleton<CInGameController>.IsNull)
                    {
                        // lastAdTime plus the current game time is saved each frame, so progress
                        // toward the first ad carries over if the app is closed.
                        CPlayerPrefsX.SetFloat("lastAdTime", lastAdTime + CSingleton<CInGameController>.Instance.gameTime);
                    }

                    #endregion
                    break;
                case EState.WaitingBetweenAds:
                    #region WaitingBetweenAds

                    time += Time.unscaledDeltaTime;
                    if (time >= CSingleton<CCraftingDead>.Instance.settings.minimalSecondsBetweenAds)
                    {
                        CDebug.Log(adShownCnt > CSingleton<CCraftingDead>.Instance.settings.promoShowAfterAdd);
                        CDebug.Log(CSingleton<CPromoManager>.Instance.PromoAppInfo != null);
                        CDebug.Log(adShownCnt);
                        // After promoShowAfterAdd interstitials, a promo is shown instead and the
                        // counter resets, but only when promo info exists and the debug config
                        // allows it.
                        if (adShownCnt >= CSingleton<CCraftingDead>.Instance.settings.promoShowAfterAdd && CSingleton<CPromoManager>.Instance.PromoAppInfo != null && !CScriptableSingleton<CConfigDebug>.Instance.noShowPromo)
                        {
                            ShowPromo();
                            adShownCnt = 0;
                        }
                        else
                        {
                            ShowAd();
                            adShownCnt++;
                        }
                        // The interval restarts whether or not the coroutine actually shows
                        // anything, because it can exit early when the game is paused.
                        time = 0F;
                    }

                    #endregion
                    break;
            }
        }

        /// <summary>
        /// Returns true if an ad for health is ready to be shown.
        /// </summary>
        public bool adForHealthReady { get { return adColony.isV4vcAvailable; } }

        /// <summary>
        /// Shows ad for health. 
        /// </summary>
        /// <param name="onSuccessAction">Callback for reward.</param>
        public void ShowAdForHealth(System.Action onSuccessAction)
        {
            if (!CSingleton<CCraftingDead>.Instance.settings.adsEnabled || CScriptableSingleton<CConfigDebug>.Instance.noShowInterstitialAds)
            {
                return;
            }

            // The reward callback is set before the video is shown, so closing the video can
            // trigger it.
            adColony.onCloseAction = onSuccessAction;
            adColony.ShowV4VC(false, false);
            StartCoroutine(ShowAdForHealthCoroutine());
        }

        /// <summary>
        /// Ad for health coroutine.
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowAdForHealthCoroutine()
        {
            // The wait enumerator is stepped by hand, one step per frame, instead of being yielded
            // to directly.
            IEnumerator enumerator = adColony.WaitForV4VCClose();
            while (enumerator.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Displays banner.
        /// </summary>
        public void ShowBanner()
        {
            if (CSingleton<CCraftingDead>.Instance.settings.adsEnabled && !CScriptableSingleton<CConfigDebug>.Instance.noShowBanner)
            {
                adMob.ShowBanner(GoogleMobileAds.Api.AdPosition.Top, adMobBannerSize);
            }
        }

        /// <summary>
        /// Hides banner.
        /// </summary>
        public void HideBanner()
        {
            // Stop can happen before Awake creates adMob, so null is checked here.
            if (adMob == null) { return; }

            adMob.HideBanner();
        }

        /// <summary>
        /// Hides banner and releases it.
        /// </summary>
        public void DestroyBanner()
        {
            if (adMob == null) { return; }

            adMob.DestroyBanner();
        }

        /// <summary>
        /// Shows ad.
        /// </summary>
        private void ShowAd()
        {
            StartCoroutine(ShowAdCoroutine());
        }


        /// <summary>
        /// Shows promo ad.
        /// </summary>
        private void ShowPromo()
        {
            StartCoroutine(ShowPromoCoroutine());
        }

        /// <summary>
        /// Shows ad coroutine.
        /// </summary>
        /// <returns></returns>
        private IEnumerator ShowAdCoroutine()
        {
            CInGameController gameController = CSingleton<CInGameController>.Instance;
            // No interstitial is shown while the game is paused or in a menu that does not pause
            // the game, nor while an earlier one still waits to load.
            if (gameController.paused || gameController.inGameManager.IsInNotPausedMenu || adWaitingForLoad) { yield break; }
            
            adWaitingForLoad = true;
            while (!adMob.isLoaded)
            {
                yield return null;
            }
            adWaitingForLoad = false;

            CUICommercialBreak commercialScreen = gameController.commercialBreakScreen;

            commercialScreen.Show();
            // Countdown: timer-- compares 3 and 2 with 1, so the text shows 2, then 1, one second
            // apart, and then the ad is shown.
            float timer = 3F;
            while (timer-- > 1F)
            {
                commercialScreen.SetText((int)timer);
                yield return new WaitForSeconds(1F);
            }

            adMob.ShowAd();
        }

        /// <summary>
        /// Shows promo ad coroutine.
        /// </summary>
        /// <returns>Coroutine.</returns>
        private IEnumerator ShowPromoCoroutine()
        {
            CInGameManager manager = CSingleton<CInGameController>.Instance.inGameManager;
            if (CSingleton<CInGameController>.Instance.paused || manager.IsInNotPausedMenu) { yield break; }

            // The banner is hidden while the promo menu is open and shown again after it closes.
            // The interval timer also restarts from there.
            HideBanner();
            manager.ShowMenu("PromoMenu", false);

            while (manager.IsInPromoMenu)
            {
                yield return null;
            }

            ShowBanner();
            time = 0F;
        }

        /// <summary>
        /// Handler for Application.OnPause event.
        /// </summary>
        /// <param name="isPaused">Is the current application is paused.</param>
        private void OnApplicationPause(bool isPaused)
        {
            supersonic.OnApplicationPause(isPaused);
        }

        /// <summary>
        /// Is called when ad is shown.
        /// </summary>
        public void OnAdShown()
        {
            StartCoroutine(OnAdShownCoroutine());
        }

        /// <summary>
        /// On ad shown coroutine.
        /// </summary>
        /// <returns></returns>
        private IEnumerator OnAdShownCoroutine()
        {
            IEnumerator enumerator = adMob.WaitForClose();
            // The impression is logged before waiting for the ad to close.
            AnalyticsSendAdEvent("AdMob");
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            // The commercial break screen stays on until the ad closes.
            CSingleton<CInGameController>.Instance.commercialBreakScreen.Hide();
        }

        /// <summary>
        /// Sends ad event to analytics engine.
        /// </summary>
        /// <param name="pAddName">Name of add</param>
        private void AnalyticsSendAdEvent(string pAddName)
        {
            CDebug.Log("Show ad: " + pAddName);
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder().SetEventCategory("AdImpression").SetEventAction(pAddName).SetEventValue(0));
        }
    }
    #endregion Display-Ads

    #region Bit field

    /// <summary>
    /// Reprezentuje bitové pole (64 Bit - unsigned long).
    /// Datová struktura není 'endian independent', nelze používat v síťové komunikaci.
    /// </summary>
    public struct CBitField64
    {
        /// <summary>
        /// Uchovává celý bitfield.
        /// </summary>
        private ulong value;

        #region Methods

        /// <summary>
        /// Najde nejvyšší nastavený prvek v bitfieldu.
        /// </summary>
        /// <returns>Pozice nejvyšího prvku, nebo -1 pokud jsou všechny bity vypnuté.</returns>
        public int GetHighestIndex()
        {
            // Returns right away for an empty field, so the loop only runs when at least one bit
            // is set.
            if (this.value == 0) // Nejsou nastaveny žádné bity v bitfieldu.
                return -1;

            // Není potřeba kontrolovat, zda jsou vypnuté všechny bity - logika v for cyklu je správná, i když se nenajde žádný nastavený bit.
            for (int i = 63; i >= 0; i--)
            {
                if (this.GetBitInternal(i))
                    return i;
            }

            return -1;
        }

        #endregion

        #region GetBit

        /// <summary>
        /// Vrací hodnotu prvku (true / false).
        /// </summary>
        /// <param name="pIndex">Pozice prvku v bitfieldu [0..63]</param>
        /// <returns>Pokud není pozice prvku v rozmezí [0..63], je vyhozena 'out of range exception'.</returns>
        public bool GetBit(int pIndex)
        {
            if (pIndex < 0 || pIndex > 63)
                throw new System.ArgumentOutOfRangeException("pIndex");

            return this.GetBitInternal(pIndex);
        }

        /// <summary>
        /// Vrací hodnotu prvku (true / false).
        /// Vzhledem k tomu, že se nemusí kontrolovat rozsah indexu, je tato metoda rychlejší než GetBit.
        /// </summary>
        /// <param name="index">Pozice prvku v bitfieldu [0..63].</param>
        /// <returns>Hodnota prvku.</returns>
        private bool GetBitInternal(int index)
        {
            // The shift is 1UL, not 1. With an int, a shift count of 32 or more would wrap modulo
            // 32 and give the wrong bit.
            return (this.value & (1UL << index)) == 0 ? false : true;
        }
        #endregion

        #region SetBit

        /// <summary>
        /// Nastaví hodnotu prvku v bitfieldu.
        /// V bitfieldu je ukládán pouze jeden bit nezávisle kvůli tomu, jaká hodnota je uložena v prvku.
        /// </summary>
        /// <param name="pIndex">Pozice v bitfieldu [0..63].</param>
        /// <param name="pValue">Hodnota zda je bit nastaven na 1 (true) nebo 0 (false).</param>
        public CBitField64 SetBit(int pIndex, bool pValue)
        {
            if (pIndex < 0 || pIndex > 63)
                throw new System.ArgumentOutOfRangeException("pIndex");

            if (pValue)
            {
                this.value |= 1UL << pIndex; // Nastaví odpovídající bit na 1.
            }
            else
            {
                this.value &= ~(1UL << pIndex); // Nastaví odpovídající bit na 0.
            }
            // A struct is a value type, so the change lives in this copy. The return value lets
            // callers chain calls or take the result.
            return this;
        }
        #endregion

        #region Conversions

        /// <summary>
        /// Konveruje int do bitfieldu.
        /// 
        /// Použití:
        /// CBitField64 bits = 8; 
        /// bits.GetBit(3) == true;
        /// 
        /// ulong number = bits;
        /// </summary>
        /// <param name="num">Číslo</param>
        /// <returns>Bitfield</returns>
        public static implicit operator CBitField64(int num)
        {
            // A negative int is sign-extended, so -1 sets all 64 bits.
            return (ulong)num;
        }

        /// <summary>
        /// Konverze z ulong do bitfieldu.
        /// </summary>
        /// <param name="num">Číslo</param>
        /// <returns>Bitfield</returns>
        public static implicit operator CBitField64(ulong num)
        {
            CBitField64 bf = new CBitField64();
            bf.value = num;
            return bf;
        }

        /// <summary>
        /// Konverze z bitfieldu na ulong.
        /// </summary>
        /// <param name="num">Bitfield</param>
        /// <returns>Ulong</returns>
        public static implicit operator ulong(CBitField64 num)
        {
            return num.value;
        }
        #endregion

        /// <summary>
        /// Vrací string representaci bitového pole (bity v poli a jejich binární hodnota).
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString()
        {
            // The value is cast to long for Convert.ToString, so the binary text shows the raw
            // bits while the part in brackets shows the unsigned number.
            return System.Convert.ToString((long)value, 2) + " (" + value + ")";
        }
    }
    #endregion

    #region CraftingComparer
    /// <summary>
    /// Comparer pro ECraftingCombo enumerator pro slovnik recipes. Protoze enumaratory je treba pohodlne a bezpecne refreshovat v jednom poli jsou extende o pocet novych, comparer je pak urcite nutnost :)
    /// </summary>
    public struct ECraftingComboComparer : IEqualityComparer<ECraftingCombo>
    {
        /// <summary>
        /// Comparer pro ECraftingCombo.
        /// </summary>
        public bool Equals(ECraftingCombo x, ECraftingCombo y)
        {
            return x == y;
        }

        /// <summary>
        /// Comparer pro ECraftingCombo.
        /// </summary>
        public int GetHashCode(ECraftingCombo obj)
        {
            // The enum value itself is used as the hash, so equal values always hash the same.
            return (int)obj;
        }
    }
    #endregion

    #region DirectionComparer
    /// <summary>
    /// Comparer.
    /// </summary>
    public struct EDirectionComparer : IEqualityComparer<EDirection>
    {
        /// <summary>
        /// Comparer.
        /// </summary>
        public bool Equals(EDirection x, EDirection y)
        {
            return x == y;
        }

        /// <summary>
        /// Comparer.
        /// </summary>
        public int GetHashCode(EDirection obj)
        {
            // The hash is the value cast to byte, so values with the same low 8 bits share a hash.
            return (byte)obj;
        }
    }
    #endregion

    #region BlockComparer
    /// <summary>
    /// Comparer pro EBlockType. Protoze enumaratory je treba pohodlne a bezpecne refreshovat v jednom poli jsou extende o pocet novych, comparer je pak urcite nutnost :)
    /// </summary>
    public struct EBlockComparer : IEqualityComparer<EBlockType>
    {
        /// <summary>
        /// Comparer pro EBlockType.
        /// </summary>
        public bool Equals(EBlockType x, EBlockType y)
        {
            return x == y;
        }

        /// <summary>
        /// Comparer pro EBlockType.
        /// </summary>
        public int GetHashCode(EBlockType obj)
        {
            // The hash is the value cast to byte, so block types with the same low 8 bits share a
            // hash.
            return (byte)obj;
        }
    }
    #endregion
}
