/*
 * A uGUI damage overlay with two parts: a pain Image whose red alpha rises with damage and fades
 * each LateUpdate, and pooled arrow instances, one per damage source. Each arrow is turned toward
 * its source relative to the transform from GetCameraTransform. HudDamageApply adds damage and
 * registers or refreshes a source. LateUpdate fades and aims the arrows and returns expired ones
 * to freeArrows. HudDamageStop clears everything at once. Subclasses supply only the camera
 * transform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SolvoTix
{
    public abstract class CPainHudBase : CExtendedMonoBehaviour
    {
        [SerializeField]
        [Tooltip("Image s texturou pain hudu")]
        private Image painImage;

        [SerializeField]
        [Tooltip("Prefab sipky, ktery urcuje smer odkud prichazi damage")]
        private RectTransform arrowPrefab;

        [SerializeField]
        [Tooltip("Holder objekt pro šipky")]
        private RectTransform arrowHolder;

        protected abstract Transform GetCameraTransform();

        [Header("PAIN HUD")]

        [SerializeField]
        [Tooltip("Sila pain efektu")]
        private float painIntensity = 0.2f;
        [SerializeField]
        [Tooltip("Rychlost pain efektu")]
        private float painSpeed = 0.4f;

        [Header("ARROWS")]
        [SerializeField]
        [Tooltip("Cas po kterem zacne sipka mizet")]
        private float arrowVisibleDuration = 1.5f;

        [SerializeField]
        [Tooltip("Doba treseni sipky po prichozim utoku")]
        private float arrowShakeDuration = 0.125f;
        [SerializeField]
        [Tooltip("Kolik šipek bude na startu poolováno")]
        private int initialPoolSize = 5;   

        private float lastInflictorTime;

        #region PainHud vars
        /// <summary>
        /// Ties a source transform to the pooled arrow that shows it. The arrow goes back to
        /// freeArrows when the entry is removed.
        /// </summary>
        class CInflictor
        {
            public Transform transform;
            public CArrow arrow;
            public float damageTime;

            public CInflictor(Transform pTransform, CArrow pArrow, float pDamageTime)
            {
                transform = pTransform;
                arrow = pArrow;
                damageTime = pDamageTime;
            }
        }

        List<CInflictor> inflictors = new List<CInflictor>();

        Color painColor = new Color(0.8f, 0f, 0f, 0f);
        Color flashInvisibleColor = new Color(1f, 0f, 0f, 0f);

        Color arrowColor = new Color(0.8f, 0f, 0f, 0f);
        #endregion

        #region Unity Methods

        protected void Awake()
        {
            Init();
        }
        protected void LateUpdate()
        {
            UpdateInflictorArrows();
            UpdatePainFlash();
        }

        #endregion

        #region Methods              

        public void HudDamageApply(Transform pTarget, float pDamage)
        {
            DoBloodEffect(pDamage);

            if (pTarget)
            {

                lastInflictorTime = Time.time;
                bool inflictorFound = false;

                foreach (var inflictor in inflictors)
                {
                    if (inflictor.transform == pTarget)
                    {
                        inflictor.damageTime = Time.time;
                        inflictorFound = true;
                    }
                }

                //pridej arrow
                if (!inflictorFound)
                {
                    // GetArrow reuses a pooled arrow first and only instantiates when the pool is
                    // empty.
                    inflictors.Add(new CInflictor(pTarget, GetArrow(), Time.time));
                }
            }
        }

        public void HudDamageStop()
        {
            //nuluj vsechna nastaveni
            painColor.a = 0;
            // The zero alpha is then written to every arrow image, so each arrow is transparent as
            // well as deactivated.
            arrowColor.a = 0;

            //vypni textury            
            var length = inflictors.Count;
            // The loop runs backwards because RemoveInflictor takes entries out of the list.
            for (int i = length - 1; i >= 0; i--)
            {
                var inflictor = inflictors[i];
                var arrow = inflictor.arrow;

                arrow.img.color = arrowColor;

                //remove
                RemoveInflictor(inflictor);
            }           

            // This write is needed because UpdatePainFlash returns early at alpha 0 without
            // touching the image.
            painImage.color = painColor;
        }

        private void UpdatePainFlash()
        {
            // Snapping to zero ends the lerp, which would otherwise only approach zero. The image
            // keeps the near-zero color it was last given.
            if (painColor.a < 0.01f)
            {
                painColor.a = 0f;
                return;
            }
            painColor = Color.Lerp(painColor, flashInvisibleColor, Time.deltaTime * painSpeed);
            painImage.color = painColor;
        }

        private void UpdateInflictorArrows()
        {           
            var currentCam = GetCameraTransform();

            // This loop runs backwards, because RemoveInflictor takes entries out of the list.
            for (int i = inflictors.Count - 1; i >= 0; i--)
            {
                var inflictor = inflictors[i];
                // An entry is dropped when its source is gone or inactive, or when its visible
                // time is over. For example, a hit at t = 10 with a 1.5 s duration expires after t
                // = 11.5.
                if (!inflictor.transform || !inflictor.transform.gameObject.activeSelf || (inflictor.damageTime + arrowVisibleDuration) < Time.time)
                {
                    RemoveInflictor(inflictor);
                    continue;
                }

                arrowColor.a = (arrowVisibleDuration - (Time.time - inflictor.damageTime)) / arrowVisibleDuration;

                var direction = (currentCam.position - inflictor.transform.position).normalized;
                var crossY = Vector3.Cross(currentCam.forward, direction).y;
                var angle = Vector3.Angle(currentCam.forward, direction);
                // Mathf.Sign returns 1 for zero, so a source exactly in line with the camera also
                // has its angle negated, giving 0 or -180.
                if (Mathf.Sign(crossY) > 0f)
                {
                    angle *= -1;
                }
                //smoothni jen rotaci
                if (inflictor.arrow.angle.HasValue)
                {
                    // Only the rotation is smoothed. LerpAngle takes the shorter way around, so
                    // 170 to -170 passes through 180. At 60 fps each frame covers about 12% of the
                    // gap.
                    inflictor.arrow.angle = Mathf.LerpAngle(inflictor.arrow.angle.Value, angle, Time.deltaTime * 7f);
                }
                else
                {
                    inflictor.arrow.angle = angle;
                }

                // shakeScale runs from 1 down to 0 over arrowShakeDuration after any hit, so every
                // arrow is drawn at up to double size right after a hit.
                float shakeScale = (arrowShakeDuration - (Time.time - lastInflictorTime)) / arrowShakeDuration;
                shakeScale = Mathf.Lerp(0f, 1f, shakeScale);

                var arrow = inflictor.arrow;
                arrow.img.rectTransform.localScale = new Vector2(1 + shakeScale,1 + shakeScale);
                arrow.rect.eulerAngles = new Vector3(0f, 0f, inflictor.arrow.angle.Value - 45);

                arrow.img.color = arrowColor;
            }
        }

        private void DoBloodEffect(float pDamage)
        {
            // Only zero damage clears the flash. Negative damage falls through and lowers alpha by
            // pDamage*painIntensity.
            if (System.Math.Abs(pDamage) <= 0)
            {
                painColor.a = 0f;
                return;
            }           

            painColor.a += (pDamage * painIntensity);
        }
        #endregion  


        #region Arrow Methods
        class CArrow
        {
            public RectTransform rect;
            public Image img;
            public float? angle;

            public CArrow(RectTransform pRect, Image pImage)
            {
                rect = pRect;
                img = pImage;

                Init();
            }

            public void Init()
            {
                angle = null;                
            }
        }

        List<CArrow> freeArrows = new List<CArrow>();
        private void Init()
        {
            //daj prvotni pool šipek
            for (int i = 0; i < initialPoolSize; i++)
            {
                var inst = Instantiate(arrowPrefab, arrowHolder, false);
                freeArrows.Add(new CArrow(inst, inst.GetComponentInChildren<Image>()));
                inst.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Takes the first free arrow and shows it again. Init clears its angle so the first update
        /// snaps to direction instead of lerping from an old one. With an empty pool a new instance
        /// is made; if it has no child Image, null is returned.
        /// </summary>
        private CArrow GetArrow()
        {
            CArrow newArrow = null;
            var freeCount = freeArrows.Count;
            if (freeCount > 0)
            {
                newArrow = freeArrows[0];
                freeArrows.RemoveAt(0);

                newArrow.Init();
                newArrow.rect.gameObject.SetActive(true);
            }
            else
            {
                var instance = Instantiate(arrowPrefab, arrowHolder, false);
                var img = instance.GetComponentInChildren<Image>();
                if (img)
                {
                    newArrow = new CArrow(instance, img);
                }
                else
                {
                    this.IsAssigned(img);
                }
            }

            return newArrow;
        }

        /// <summary>
        /// Hides the arrow and returns it to the pool with its angle cleared. The pool grows past
        /// initialPoolSize whenever more sources were active at once than it held.
        /// </summary>
        private void RemoveInflictor(CInflictor pInflictor)
        {
            pInflictor.arrow.angle = null;
            freeArrows.Add(pInflictor.arrow);
            pInflictor.arrow.rect.gameObject.SetActive(false);
            inflictors.Remove(pInflictor);
        }
        #endregion

    }
}
