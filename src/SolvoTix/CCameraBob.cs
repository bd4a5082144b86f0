/*
 * Produces a random two-axis offset for a caller to add to a camera. Shake runs as a coroutine and
 * writes shakeOffset once per frame until pDuration has passed. At its end it resets the offset to
 * CVector3.zero, so that value means no shake is running.
 */
using System;
using System.Collections;
using UnityEngine;

namespace SolvoTix
{
    /// <summary>
    /// Trhaci efekt egements
    /// </summary>
    [Serializable]
    public class CCameraBob
    {
        public CCameraBob()
        {
            shakeOffset = CVector3.zero;
        }

        public Vector3 shakeOffset { get; private set; }

        /// <summary>
        /// Shake corutine
        /// </summary>
        public IEnumerator Shake(float pDuration = 1.0f, float pShakeSpeed = 20.0f, float pMagnitude = 0.3f)
        {
            float elapsed = 0.0f;
            float randomStart = UnityEngine.Random.Range(-1000.0f, 1000.0f);

            while (elapsed < pDuration)
            {
                elapsed += Time.deltaTime;

                float percentComplete = elapsed / pDuration;
                // The damper stays at 1 for the first half of the shake, then falls linearly to 0.
                // At 25% done, 2*0.25-1 clamps to 0 and the damper is 1; at 75% done it is 1-0.5 =
                // 0.5.
                float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

                // map noise to [-1, 1]
                float alpha = randomStart + pShakeSpeed * percentComplete;
                float x = CNoiseUtil.GetNoise(alpha, 0f, 0f) * 2f - 1f;
                float y = CNoiseUtil.GetNoise(0f, alpha, 0f) * 2f - 1f;

                x *= pMagnitude * damper;
                y *= pMagnitude * damper;

                shakeOffset = new Vector3(x, y, 0f);

                yield return null;
            }

            shakeOffset = CVector3.zero;
        }
    }
}
