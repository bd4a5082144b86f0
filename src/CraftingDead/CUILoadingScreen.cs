/*
 * Shows world-loading state as a rounded percentage or as a plain message. SetProgress rewrites
 * the text only when the rounded value changes. SetText takes either a string or a boxed float.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;
    using UI = UnityEngine.UI;

    public class CUILoadingScreen : CMonoBehaviour
    {
        #region Serialized Fields

        [Tooltip("Zobrazuje stav nacitani sveta")]
        [SerializeField]
        private UI.Text progressText;

        #endregion Serialized Fields

        /// <summary>
        /// Starts at 0, so a first SetProgress that rounds to 0 leaves the text untouched.
        /// </summary>
        private int lastProgress;

        #region Unity Callback Methods

        public void Awake()
        {
            CAssert.IsAssigned(this.progressText, this.transform);
        }

        #endregion Unity Callback Methods

        #region Methods

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void SetProgress(float pProgress)
        {
            // Example: 42.6 becomes 43 and shows as "43 %".
            var rounded = Mathf.RoundToInt(pProgress);
            if (rounded == this.lastProgress) return;

            this.progressText.text = rounded + " %";
            this.lastProgress = rounded;
        }

        public void SetText(object pText)
        {
            if (pText is string textString)
            {
                // A message does not reset lastProgress, so a later SetProgress with the same
                // rounded value leaves the message in place.
                this.progressText.text = textString;
            }
            else
            {
                // The unbox cast only accepts a boxed float; a boxed int or double throws
                // InvalidCastException.
                this.SetProgress((float)pText);
            }
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        #endregion Methods
    }
}
