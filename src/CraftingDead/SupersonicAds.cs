/*
 * Wraps the Supersonic interstitial agent. The constructor starts the agent and reports the app
 * start, and Register and Unregister attach or detach the event handlers. InitAd prepares an
 * interstitial, and ShowAd waits on the adController until one is ready, shows it, and sets shown.
 * WaitForClose yields until one of the subscribed success, close or error events clears shown, so
 * those handlers must be registered for shown to ever become false again.
 */
using System.Collections;
using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    public class SupersonicAds
    {
        public SupersonicAds()
        {
            Supersonic.Agent.start();

            Supersonic.Agent.reportAppStarted();
        }

        public bool shown
        {
            get;
            private set;
        }

        /// <summary>
        /// Each call adds the handlers once more, so Register and Unregister need to be called in
        /// pairs to avoid duplicate callbacks.
        /// </summary>
        public void Register()
        {
            SupersonicEvents.onInterstitialInitSuccessEvent += OnSuccess;
            SupersonicEvents.onInterstitialInitFailedEvent += OnError;
            SupersonicEvents.onInterstitialLoadFailedEvent += OnError;
            SupersonicEvents.onInterstitialShowSuccessEvent += OnSuccess;
            SupersonicEvents.onInterstitialShowFailedEvent += OnError;
            SupersonicEvents.onInterstitialCloseEvent += OnSuccess;
        }

        public void Unregister()
        {
            SupersonicEvents.onInterstitialInitSuccessEvent -= OnSuccess;
            SupersonicEvents.onInterstitialInitFailedEvent -= OnError;
            SupersonicEvents.onInterstitialLoadFailedEvent -= OnError;
            SupersonicEvents.onInterstitialShowSuccessEvent -= OnSuccess;
            SupersonicEvents.onInterstitialShowFailedEvent -= OnError;
            SupersonicEvents.onInterstitialCloseEvent -= OnSuccess;
        }
        public void InitAd()
        {
            Supersonic.Agent.initInterstitial("appKey", SystemInfo.deviceUniqueIdentifier);
        }
    
        public void ShowAd()
        {
            // The coroutine runs on the game's adController MonoBehaviour, because this class
            // cannot start coroutines itself.
            CSingleton<CCraftingDead>.Instance.adController.StartCoroutine(ShowAdCoroutine());
        }
         
        private IEnumerator ShowAdCoroutine()
        {
            // The loop polls once per frame until the agent reports that an interstitial is ready,
            // with no limit on how long it waits.
            while (!Supersonic.Agent.isInterstitialReady())
            {
                yield return null;
            }

            Supersonic.Agent.showInterstitial();

            // The flag is set only after showInterstitial returns, and any of the success events
            // clears it again.
            shown = true;
        }

        /// <summary>
        /// This single handler serves three events: init success, show success and close. Any of
        /// them sets shown to false.
        /// </summary>
        private void OnSuccess()
        {
            shown = false;
        }
        /// <summary>
        /// Errors clear the flag as well, so WaitForClose ends after a failure too, and the agent's
        /// error code and description are logged.
        /// </summary>
        private void OnError(SupersonicError error)
        {
            shown = false;
            CDebug.LogError(error.getErrorCode() + ": " + error.getDescription());
        }

        /// <summary>
        /// Callers yield on this enumerator to wait while shown is true. If shown is already false,
        /// it ends at once.
        /// </summary>
        public IEnumerator WaitForClose()
        {
            while (shown)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Forwards pause and resume to the agent. Because this class is not a MonoBehaviour, its
        /// owner must call this method from its own pause callback.
        /// </summary>
        public void OnApplicationPause(bool isPaused)
        {
            if (isPaused)
            {
                Supersonic.Agent.onPause();
            }
            else
            {
                Supersonic.Agent.onResume();
            }
        }
    }
}
