/*
 * Steps a quality index through the entries of qualityTextKeys with wraparound, shows the
 * translated label for it, then calls RefreshQuality, which subclasses override to apply the
 * level.
 */
namespace SolvoTix
{
    using UnityEngine;
    using UnityEngine.UI;

    public class CGraphicQualityButtonBase : CExtendedMonoBehaviour
    {
        [SerializeField]
        private Button previousButton;

        [SerializeField]
        private Button nextButton;

        [SerializeField]
        [Tooltip("Textové pole, kde se bude vypisovat aktuální kvalita.")]
        private Text currentQualityText;

        [SerializeField]
        [Tooltip("Klíče pro kvality texty v CTranslation.")]
        private string[] qualityTextKeys;

        /// <summary>
        /// Starts at 0; no label is shown until UpdateQuality or RefreshQualityText runs.
        /// </summary>
        protected int currentQualityIndex;

        /// <summary>
        /// Snizi kvalitu
        /// </summary>
        public void button_PreviousOption()
        {
            UpdateQuality( currentQualityIndex - 1 );
        }

        /// <summary>
        /// Zvysi kvalitu
        /// </summary>
        public void button_NextOption()
        {
            UpdateQuality( currentQualityIndex + 1 );
        }

        public void UpdateQuality( int pQualityIndex )
        {
            int length              = qualityTextKeys.Length;
            // Wraps both ways: with 3 keys, -1 gives ((-1 % 3) + 3) % 3 = 2 and 3 gives 0. At
            // least one key is required, since a length of 0 makes the modulo throw
            // DivideByZeroException.
            int correctQualityIndex = ( (pQualityIndex % length) + length ) % length;

            currentQualityIndex = correctQualityIndex;

            RefreshQualityText();
            RefreshQuality();
        }

        public void RefreshQualityText()
        {
            currentQualityText.text = CSingleton<CTranslation>.Instance.GetText( qualityTextKeys[currentQualityIndex] );
        }

        protected virtual void RefreshQuality()
        {
            Debug.Log( "Setting quality = " + currentQualityIndex );
        }
    }
}
