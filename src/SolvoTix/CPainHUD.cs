/*
 * Draws a damage overlay with IMGUI: a fading red full-screen flash, arrows toward whoever dealt
 * damage, and a randomly placed blood splat after death. It also starts head shakes through
 * CCameraBob. HUDDamageFlash, DeadStart and DeadStop only change state. The three Update methods
 * do the drawing with GUI calls, so they belong in OnGUI code. Sources are kept per transform, and
 * a repeat hit from the same source refreshes its time instead of adding an arrow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SolvoTix
{
    [Serializable]
    [Obsolete("Pouzivat CPainHudBase")]
    public class CPainHUD : MonoBehaviour
    {
        /// <summary>
        /// One damage source and the Time.time of its latest hit, which drives that arrow's fade.
        /// </summary>
        protected class Inflictor
        {
            public Transform transform;

            public float damageTime;

            public Inflictor(Transform pTransform, float pDamageTime)
            {
                transform = pTransform;
                damageTime = pDamageTime;
            }
        }

        [Serializable]
        public struct PainHud
        {
            [Tooltip("Textura pain efektu")]
            public Texture painTexture;

            [Tooltip("Sila pain efektu")]
            public float painIntensity;

            public static PainHud Default => new PainHud
            {
                painIntensity = 0.2f
            };
        }

        [Serializable]
        public struct Arrows
        {
            [Tooltip("Textura sipky prichoziho damage")]
            public Texture arrowTexture;

            [Tooltip("Cas po kterem zacne sipka mizet")]
            public float visibleDuration;

            [Tooltip("Odsazeni stredu rotace sipky")]
            public float angleOffset;

            [Tooltip("Velikost sipky")]
            public float arrowScale;

            [Tooltip("Doba treseni sipky po prichozim utoku")]
            public float shakeDuration;

            public static Arrows Default => new Arrows
            {
                visibleDuration = 1.5f,
                angleOffset = -135f,
                arrowScale = 0.083f,
                shakeDuration = 0.125f
            };
        }

        [Serializable]
        public struct HeadShake
        {
            public float duration;
            public float speed;
            public float magnitude;

            public static HeadShake Default => new HeadShake
            {
                duration = 1.0f,
                speed = 1.0f,
                magnitude = 1.0f
            };
        }

        [Serializable]
        public struct Death
        {
            [Tooltip("Textura krve pri smrti hrace")]
            public Texture deathTexture;

            [Tooltip("GameObjekt hraca (pokud sa lisi od aktualneho GO)")]
            public GameObject playerGameObject;
        }

        [SerializeField]
        private Death death;

        [SerializeField]
        private PainHud painHud = PainHud.Default;

        [SerializeField]
        private Arrows arrows = Arrows.Default;

        [SerializeField]
        private HeadShake headShake = HeadShake.Default;

        private Rect splatRect;
        private Color splatColor = Color.white;

        private List<Inflictor> inflictors = new List<Inflictor>();
        private float lastInflictorTime;

        private Color painColor = new Color(0.8f, 0f, 0f, 0f);
        private Color flashInvisibleColor = new Color(1f, 0f, 0f, 0f);

        private Color arrowColor = new Color(0.8f, 0f, 0f, 0f);


        private readonly Color whiteColor = Color.white;
        public readonly CCameraBob shakeController = new CCameraBob();

        /// <summary>
        /// This reports whether any flash, arrow or splat is still visible, letting callers decide
        /// whether to keep drawing. A mirrored splat has a negative width.
        /// </summary>
        public bool AnyEffectActive => painColor.a > 0f || arrowColor.a > 0f || splatRect.width != 0f;

        private void Awake()
        {
            if (death.playerGameObject == null)
            {
                death.playerGameObject = gameObject;
            }
        }

        public void UpdatePainFlash()
        {
            // Below 0.01 the alpha is snapped to zero and nothing is drawn, because the lerp alone
            // only approaches zero.
            if (painColor.a < 0.01f)
            {
                painColor.a = 0f;
                return;
            }
            // Each call moves the color 0.4*deltaTime of the way to transparent. At 60 fps that is
            // about 0.67% per call, so an alpha of 1 drops under 0.01 after roughly 690 calls.
            painColor = Color.Lerp(painColor, flashInvisibleColor, Time.deltaTime * 0.4f);
            GUI.color = painColor;
            if (painHud.painTexture != null)
            {
                GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), painHud.painTexture);
            }
            GUI.color = whiteColor;
        }

        public void UpdateInflictorArrows()
        {
            if (arrows.arrowTexture == null)
            {
                return;
            }
            // The loop runs backwards because entries are removed inside it.
            for (int i = inflictors.Count - 1; i > -1; i--)
            {
                if (inflictors[i] == null || inflictors[i].transform == null || !inflictors[i].transform.gameObject.activeSelf)
                {
                    inflictors.Remove(inflictors[i]);
                }
                else
                {
                    // Alpha is the share of visibleDuration still left. With 1.5 s, a hit 0.6 s
                    // ago gives (1.5-0.6)/1.5 = 0.6. Past 1.5 s the value is negative and the
                    // arrow is skipped, but it stays in the list.
                    arrowColor.a = (arrows.visibleDuration - (Time.time - inflictors[i].damageTime)) / arrows.visibleDuration;
                    if (arrowColor.a < 0f)
                    {
                        continue;
                    }
                    Vector2 pivotPoint = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
                    // Signed horizontal angle from the player's forward to the source, plus
                    // angleOffset. A further 90 is added when the source is the player's own
                    // transform.
                    float angle = LookAtAngleHorizontal(death.playerGameObject.transform.position, death.playerGameObject.transform.forward, inflictors[i].transform.position) + arrows.angleOffset + ((inflictors[i].transform != death.playerGameObject.transform) ? 0 : 90);
                    float arrowSize = Screen.width * arrows.arrowScale;
                    // shakeScale is 1 at the latest hit from any source and reaches 0 after
                    // shakeDuration. Mathf.Lerp clamps its t, so older hits give 0. For example,
                    // 0.0625 s after a hit with a 0.125 s duration gives 0.5, which adds 9.6 px on
                    // a 1920-wide screen.
                    float shakeScale = (arrows.shakeDuration - (Time.time - lastInflictorTime)) / arrows.shakeDuration;
                    shakeScale = Mathf.Lerp(0f, 1f, shakeScale);
                    arrowSize += Screen.width / 100f * shakeScale;
                    Matrix4x4 matrix = GUI.matrix;
                    GUIUtility.RotateAroundPivot(angle, pivotPoint);
                    GUI.color = arrowColor;
                    // The rect's corner sits at the screen centre, so the arrow extends out from
                    // the pivot and the rotation swings it around the centre.
                    GUI.DrawTexture(new Rect(pivotPoint.x, pivotPoint.y, arrowSize, arrowSize), arrows.arrowTexture);
                    // The matrix is restored so the rotation does not carry over to the next arrow
                    // or to other GUI drawing, and the color for the same reason.
                    GUI.matrix = matrix;
                    GUI.color = whiteColor;
                }
            }
        }

        public void UpdateDeathTexture()
        {
            if (death.deathTexture == null)
            {
                return;
            }
            if (splatColor.a == 0f)
            {
                return;
            }
            GUI.color = splatColor;
            // Before DeadStart and after DeadStop, splatRect has zero size, so this draws nothing.
            GUI.DrawTexture(splatRect, death.deathTexture);
            GUI.color = whiteColor;
        }

        /// <summary>
        /// Trhni s hlavou
        /// </summary>
        public virtual void ShakeWithHead(int pDamage = 1)
        {
            // A shake starts only while shakeOffset equals CVector3.zero, the value Shake leaves
            // at its end, so hits during a running shake do not start a second coroutine.
            if (pDamage > 0 && shakeController.shakeOffset == CVector3.zero)
            {
                StartCoroutine(shakeController.Shake(headShake.duration, headShake.speed, headShake.magnitude));
            }
        }

        /// <summary>
        /// Zacervenani obrazovky pri danu, pokud hrac prijde o xy života (nebo více)
        /// </summary>
        public virtual void HUDDamageFlash(int pDamage = 1, Transform pSource = null)
        {
            if (pDamage <= 0)
            {
                // Zero or negative damage clears the flash at once instead of adding to it.
                painColor.a = 0;
                return;
            }
            // Alpha is not capped here: with intensity 0.2, three hits of 2 damage give 1.2.
            painColor.a += (pDamage * painHud.painIntensity);

            //pridej inflictor, pokud je
            if (pSource)
            {
                // This time is shared by all arrows, so a hit from any source restarts the size
                // pulse of every visible arrow.
                lastInflictorTime = Time.time;
                bool addInflictor = true;

                int length = inflictors.Count;
                for (int i = 0; i < length; i++)
                {
                    if (inflictors[i].transform == pSource)
                    {
                        inflictors[i].damageTime = Time.time;
                        addInflictor = false;
                    }
                }

                if (addInflictor)
                {
                    inflictors.Add(new Inflictor(pSource, Time.time));
                }
            }
        }

        public void DeadStart()
        {
            var grayScale = UnityEngine.Random.value * 0.6f + 0.4f;
            splatColor = new Color(grayScale, grayScale, grayScale, 1f);

            // Integer division: Random.Range with ints excludes its max, so overscan is
            // Screen.width divided by 5 to 9, or by 4 to 6. For example, 1920/8 = 240.
            float overscan = (UnityEngine.Random.value < 0.5f) ? (Screen.width / UnityEngine.Random.Range(5, 10)) : (Screen.width / UnityEngine.Random.Range(4, 7));
            // The rect starts up to overscan left and up of the origin and is overscan larger than
            // the screen, so it covers the screen wherever it lands.
            splatRect = new Rect(UnityEngine.Random.Range(-overscan, 0f), UnityEngine.Random.Range(-overscan, 0f), Screen.width + overscan, Screen.height + overscan);
            if (UnityEngine.Random.value < 0.5f)
            {
                // Mirrors the splat horizontally by moving x to the right and making the width
                // negative, so the rect extends leftward from x. For example, x = -100 on 1920
                // becomes 2020.
                splatRect.x = Screen.width - splatRect.x;
                splatRect.width = -splatRect.width;
            }
            // One death in eight also halves the tint and flips the splat vertically in the same
            // way.
            if (UnityEngine.Random.value < 0.125f)
            {
                grayScale *= 0.5f;
                splatColor = new Color(grayScale, grayScale, grayScale, 1f);
                splatRect.y = Screen.height - splatRect.y;
                splatRect.height = -splatRect.height;
            }
        }

        public void DeadStop()
        {
            painColor.a = 0f;

            // Once Time.time exceeds visibleDuration, a damageTime of 0 makes every arrow's alpha
            // negative, so the arrows stop drawing.
            for (int i = inflictors.Count - 1; i > -1; i--)
            {
                inflictors[i].damageTime = 0f;
            }
            splatRect = new Rect(0f, 0f, 0f, 0f);
        }

        #region HealpMethods
        private float LookAtAngleHorizontal(Vector3 pFromPosition, Vector3 pFromForward, Vector3 pToPosition)
        {
            return LookAtAngle(CSolvoTix.HorizontalVector(pFromPosition), CSolvoTix.HorizontalVector(pFromForward), CSolvoTix.HorizontalVector(pToPosition));
        }

        private float LookAtAngle(Vector3 pFromPosition, Vector3 pFromForward, Vector3 pToPosition)
        {
            // Vector3.Angle gives an unsigned angle, which is negated when the cross product's y
            // is below zero. In Unity's left-handed axes that means the target is to the left. A
            // target straight ahead or behind gives 0 or 180.
            return (!(Vector3.Cross(pFromForward, (pToPosition - pFromPosition).normalized).y < 0f)) ? Vector3.Angle(pFromForward, (pToPosition - pFromPosition).normalized) : (0f - Vector3.Angle(pFromForward, (pToPosition - pFromPosition).normalized));
        }
        #endregion
    }
}
