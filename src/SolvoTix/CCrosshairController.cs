/*
 * Keeps the crosshairs in a dictionary keyed by the id each one returns from GetCrosshairType, and
 * shows one of them at a time. It also animates the spread. AddImpulse raises targetSize up to
 * maxRecoil. Each FixedUpdate pulls targetSize back toward minSpread, moves currentSize toward
 * targetSize, and hands currentSize to the active crosshair's UpdatePosition. Init runs only once,
 * from Awake or from the first EnableCrosshair, whichever comes first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// Ovladac pro crosshairy v runtime
    /// </summary>    
    public class CCrosshairController : CExtendedMonoBehaviour
    {
        public CCrosshairBase currentActive { get; private set; }

        [SerializeField]
        [Tooltip("Pole objektů crosshairů")]
        private CCrosshairBase[] crosshairs;

        private bool isInited;

        private float targetSize;
        private float currentSize;
        private float minSpread;

        [SerializeField]
        [Tooltip("Rychlost zmenšování")]
        private float decreseSpeed = 3.0f;
        [SerializeField]
        [Tooltip("Rychlost zvětšování")]
        private float increaseSpeed = 7.0f;

        [SerializeField]
        [Tooltip("Maximální povolený rozptyl")]
        private float maxRecoil = 25.0f;

        #region Unity Methods
        private void Awake()
        {
            if (crosshairs.Length == 0 || crosshairs == null)
            {
                Debug.LogError("Je nunté vyplnit alespon jeden crosshair - CCrosshairDefault.cs");
            }

            Init();
        }

        private void FixedUpdate()
        {
            // The two lerps are chained. targetSize decays toward minSpread at decreseSpeed, and
            // currentSize chases targetSize at increaseSpeed. With a step of 0.02 and
            // increaseSpeed 7, currentSize closes 14% of its gap each step.
            targetSize = Mathf.Lerp(targetSize, minSpread, Time.deltaTime * decreseSpeed);
            currentSize = Mathf.Lerp(currentSize, targetSize, Time.deltaTime * increaseSpeed);

            if (currentActive)
            {
                currentActive.UpdatePosition(currentSize);
            }
        }
        #endregion

        #region Methods
        private Dictionary<int, CCrosshairBase> crosshairsDb = new Dictionary<int, CCrosshairBase>(new IntDictionaryComparer());

        public void Init()
        {
            if (isInited)
            {
                return;
            }

            isInited = true;
            for (int i = 0; i < crosshairs.Length; i++)
            {
                crosshairs[i].Init();
                // Dictionary.Add throws when two crosshairs report the same type id. That stops
                // the loop partway, with isInited already set.
                crosshairsDb.Add(crosshairs[i].GetCrosshairType(), crosshairs[i]);
            }
        }

        /// <summary>
        /// Zapne crosshair podle id
        /// </summary>
        public void EnableCrosshair(int pCrosshairId)
        {
            Init();

            CCrosshairBase crosshair;
            if (crosshairsDb.TryGetValue(pCrosshairId, out crosshair))
            {
                if (currentActive)
                {
                    currentActive.SetActivaState(false);
                }

                currentActive = crosshair;
                currentActive.SetActivaState(true);
            }
            else
            {
                // An unknown id hides the current crosshair but keeps it as currentActive, so
                // SetCrossharActive(true) can show it again.
                if (currentActive)
                {
                    currentActive.SetActivaState(false);
                }
            }
        }

        public float AddImpulse(float pForce)
        {
            targetSize = Mathf.Clamp((targetSize + pForce), 0, maxRecoil);
            // Returns the size from before this impulse, because currentSize only moves in
            // FixedUpdate.
            return currentSize;
        }

        public void SetCrossharActive(bool pState)
        {
            if (currentActive)
            {
                currentActive.SetActivaState(pState);
            }
        }

        public void SetMinimumSpread(float pMin)
        {
            this.minSpread = pMin;
        }

        public CCrosshairBase[] GetCrosshairs()
        {
            return crosshairs;
        }
        #endregion
    }
}
