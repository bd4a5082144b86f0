/*
 * Wraps Unity Ads. The constructor initializes the service only on supported platforms. ShowAd
 * runs a coroutine on the game's adController, since this plain class cannot run coroutines
 * itself. That coroutine polls each frame until an ad is ready, shows it, and calls onCloseAction
 * once the ad stops showing, if an action is set.
 */
using SolvoTix;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

namespace CraftingDead
{
    public class CUnityAds
    {
        private const string C_ANDROID_GAME_ID = "YOUR_UNITY_ADS_GAME_ID";

        public CUnityAds()
        {
            if (Advertisement.isSupported)
            {
                // The second argument to Initialize turns on test mode.
                Advertisement.Initialize(C_ANDROID_GAME_ID, true);
            }
        }

        public Action onCloseAction
        {
            get;
            set;
        }

        public bool isShowingAd
        {
            get
            {
                return Advertisement.isShowing;
            }
        }

        public void ShowAd()
        {
            CSingleton<CCraftingDead>.Instance.adController.StartCoroutine(ShowAdCoroutine());
        }

        public IEnumerator WaitForClose()
        {
            while (Advertisement.isShowing)
            {
                yield return null;
            }
        }

        private IEnumerator ShowAdCoroutine()
        {
            // The coroutine polls once per frame and does not give up, so it keeps waiting for as
            // long as the service is not initialized or has no ad ready.
            while (!Advertisement.isInitialized || !Advertisement.IsReady())
            {
                yield return null;
            }

            Advertisement.Show();

            // onCloseAction is checked right after Show, so an action assigned later is not called
            // for this ad.
            if (onCloseAction != null)
            {
                while (Advertisement.isShowing)
                {
                    yield return null;
                }

                onCloseAction();
            }
        }
    }
}
