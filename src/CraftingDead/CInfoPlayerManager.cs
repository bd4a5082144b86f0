/*
 * Pulses the heart and armour HUD icons. Each call tweens the icon up to scaleFactor over
 * pulseTime seconds with LeanTween, then back to unit scale over the same time when the first
 * tween completes.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CInfoPlayerManager : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Povinne. Reference na ikonu srdce")]
        [SerializeField]
        private GameObject healthIcon;

        [Tooltip("Povinne. Reference na ikonu zbroje")]
        [SerializeField]
        private GameObject armorIcon;

        private Vector2 maxScaleVec;
        private Vector2 origScaleVec;

        [Tooltip("Na jakou velikost se bude scalovat")]
        [SerializeField]
        private float scaleFactor = 1.25f;

        [Tooltip("Jak dlouho bude trvat scalovani")]
        [SerializeField]
        private float pulseTime = 3f;

        #endregion Serialized Fields

        #region Unity Callback Methods

        private void Awake()
        {
            CAssert.AutoCheck(this);

            // Built once in Awake, so changing scaleFactor later has no effect on the pulse.
            this.maxScaleVec = new Vector2(this.scaleFactor, this.scaleFactor);
            // The return target is a fixed scale of 1, not the icon's own scale before the pulse.
            this.origScaleVec = new Vector2(1f, 1f);
        }

        #endregion Unity Callback Methods

        #region Methods

        public void PulseHealth()
        {
            // A full pulse lasts twice pulseTime, 6 seconds with the default of 3.
            var grow = LeanTween.scale(this.healthIcon, this.maxScaleVec, this.pulseTime);
            grow.setOnComplete(() =>
            {
                LeanTween.scale(this.healthIcon, this.origScaleVec, this.pulseTime);
            });
        }

        public void PulseArmor()
        {
            var grow = LeanTween.scale(this.armorIcon, this.maxScaleVec, this.pulseTime);
            grow.setOnComplete(() =>
            {
                LeanTween.scale(this.armorIcon, this.origScaleVec, this.pulseTime);
            });
        }

        #endregion Methods
    }
}
