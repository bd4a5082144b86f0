/*
 * Runs a button that gives the player 50 health for watching a rewarded ad. Init must run before
 * ShowButton or the ad action, because it caches the player's damage handler and primes the
 * cooldown. ShowButton shows the button only while the player is hurt. It then starts a coroutine
 * that keeps the button disabled until the ad controller reports an ad ready and the 20-second
 * cooldown since the last reward has passed. The ad callback grants the health and restarts the
 * cooldown, then either re-arms the button or hides it once health is full.
 */
namespace CraftingDead
{
    using SolvoTix;
    using System.Collections;
    using UnityEngine;
    using UI = UnityEngine.UI;

    /// <summary>
    /// The script is responsible for the  health ad button
    /// </summary>
    public class CAdHealthController : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Tlacitko na zisk zivota za shlednuti reklamy")]
        [SerializeField]
        private UI.Button healthButton;

        [Tooltip("Text mnozstvi ziskaneho zdravi")]
        [SerializeField]
        private UI.Text healthText;

        #endregion Serialized Fields

        private CDamageEnemyHandler playerDamageHandler;

        /// <summary>
        /// Time.time of the last granted reward; CanShow measures the 20-second cooldown from here.
        /// </summary>
        private float lastAdHealthTime;

        /// <summary>
        /// Stays non-null from the start of CheckCoroutine until the button is made interactable,
        /// so ShowButton cannot start a second check meanwhile.
        /// </summary>
        private Coroutine coroutine;

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        #endregion Unity Callback Methods

        #region Methods

        public void Init()
        {
            // Starting at -20 puts the cooldown end at 0, so the first check passes as soon as
            // Time.time is above zero.
            this.lastAdHealthTime = -20f;
            this.healthText.text = "+" + 50;
            this.playerDamageHandler = CSingleton<CInGameController>.Instance.playerManager.damageHandler;
        }

        private bool CanShow()
        {
            // Example: a reward at Time.time 100 keeps this false until Time.time exceeds 120.
            return ((this.lastAdHealthTime + 20f) < Time.time);
        }

        public void HideButton()
        {
            this.gameObject.SetActive(false);
            // Hiding stops its coroutines and timers, so none is left to wait for.
            this.coroutine = null;
        }

        public void ShowButton()
        {
            // Returns early while a check is pending or the button is already visible.
            if (this.coroutine != null || this.gameObject.activeSelf)
            {
                return;
            }

            this.gameObject.SetActive((this.playerDamageHandler.Health < this.playerDamageHandler.MaxHealth));
            // A hidden button checks nothing: a coroutine cannot start on an inactive object.
            if (this.gameObject.activeSelf)
                this.coroutine = this.StartCoroutine(this.CheckCoroutine());
        }

        private IEnumerator CheckCoroutine()
        {
            this.healthButton.interactable = false;
            // Polls once per frame with the button disabled until an ad can be shown.
            while (!CSingleton<CCraftingDead>.Instance.adController.adForHealthReady)
            {
                yield return null;
            }

            if (this.CanShow())
            {
                this.healthButton.interactable = true;
                this.coroutine = null;
            }
            else
            {
                // When the cooldown is still running, re-enabling is left to the inherited Timer
                // with a 20-second wait; the coroutine field stays set until then.
                this.Timer(() =>
                {
                    this.healthButton.interactable = true;
                    this.coroutine = null;
                }, 20f, true);
            }
        }

        public void ButtonShowAdAction()
        {
            // The lambda runs as the callback passed to ShowAdForHealth.
            CSingleton<CCraftingDead>.Instance.adController.ShowAdForHealth(() =>
            {
                CSingleton<CInGameController>.Instance.playerManager.GainHealth(50);
                this.lastAdHealthTime = Time.time;

                // After the reward, a player still below maximum health gets the button back after
                // another timed wait. At full health the button is hidden instead.
                if (this.playerDamageHandler.Health < this.playerDamageHandler.MaxHealth)
                {
                    this.Timer(() =>
                    {
                        this.healthButton.interactable = true;
                    }, 20f, true);

                    this.healthButton.interactable = false;
                }
                else
                {
                    this.HideButton();
                }
            });
        }

        #endregion Methods
    }
}
