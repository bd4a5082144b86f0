/*
 * Shows a target's health as text and as a slider value from 0 to 100. ShowSlider activates the
 * slider and binds the target, and does nothing when the cached values already match. UpdateSlider
 * redraws only for the bound target. HideSlider deactivates the slider and resets the cache to -1,
 * so the next ShowSlider always redraws.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UnityEngine.UI;

    public class CHealthSlider : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Zobrazeni info zdravi")]
        [SerializeField]
        protected Text text;

        [Tooltip("GUI prvek zdravi")]
        [SerializeField]
        protected Slider slider;

        #endregion Serialized Fields

        private CDamageHandlerBase lastTarget;
        /// <summary>
        /// -1 means nothing is currently shown.
        /// </summary>
        private int health = -1;
        private int maxHealth = -1;

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);
        }

        #endregion Unity Callback Methods

        #region Methods

        public void ShowSlider(CDamageHandlerBase pTargetObject)
        {
            // if the hp status is same, dont do anything
            if (this.health == pTargetObject.Health && this.maxHealth == pTargetObject.MaxHealth)
            {
                return;
            }

            this.gameObject.SetActive(true);
            this.lastTarget = pTargetObject;
            this.UpdateSlider(pTargetObject);
        }

        public void UpdateSlider(CDamageHandlerBase pTargetObject)
        {
            // Updates for any other damage handler are ignored, so callers can forward every
            // change without filtering.
            if ((this.lastTarget != null) && (pTargetObject == this.lastTarget))
            {
                this.health = pTargetObject.Health;
                this.maxHealth = pTargetObject.MaxHealth;

                this.text.text = this.health + " / " + this.maxHealth;
                // Example: 30 of 120 health gives a value of 25.
                this.slider.value = (100f * this.health) / this.maxHealth;
            }
        }

        public void HideSlider()
        {
            // Already hidden, so deactivating again is skipped.
            if (this.health == -1 || this.maxHealth == -1)
            {
                return;
            }

            this.gameObject.SetActive(false);
            this.health = -1;
            this.maxHealth = -1;
        }

        #endregion Methods
    }
}
