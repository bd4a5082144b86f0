using System;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// Bazova classa pro vsechny crosshairy tj. zamerny krizky v screenu
    /// </summary>
   
    public abstract class CCrosshairBase : CExtendedMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Prvky ze kterých se crosshair skládá")]
        private CCrosshairPart[] parts;

        /// <summary>
        /// Id type crosshairu
        /// </summary>
        public abstract int GetCrosshairType();

        /// <summary>
        /// Typ enumu crosshairu
        /// </summary>
        public abstract Type GetCrosshairEnumType();

        [SerializeField]
        [Tooltip("Vzdálenost rozptylu crosshairu")]
        private float spread = 5.0f;

        #region Methods

        public void Init()
        {
            // Init must run before UpdatePosition, because each part's defaultPosition and rect
            // are only captured there.
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i].Init();
            }
        }

        /// <summary>
        /// Update position of crosshair
        /// </summary>
        public void UpdatePosition(float pReliativePosition)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                var rect =parts[i].rect;
                // Each part slides along its own right axis from its resting spot, so rotating a
                // part sets its spread direction. For example, 0.5 relative spread times a spread
                // of 5 gives a 2.5 unit offset.
                rect.localPosition = parts[i].defaultPosition + rect.right * pReliativePosition * spread;
            }
        }

        public virtual void SetActivaState(bool pState)
        {
            // gObject is used here as this crosshair's own GameObject, so disabling it also hides
            // every part.
            gObject.SetActive(pState);
        }

        #endregion
    }

}
