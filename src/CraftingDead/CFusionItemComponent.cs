/*
 * Displays one fusion recipe entry and passes its clicks to the fusion manager. Init reads the
 * product's time and energy from CConfigFusion. It shows either the energy a fuel item gives, with
 * the time hidden, or the energy and time a product needs, and ChangeItemInfo switches between
 * these two views later. SetActive shows or hides the entry and fades both of its images.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CFusionItemComponent : CMonoBehaviour
    {
        [Tooltip("Obrazek polozky")]
        [SerializeField] private Image itemImage;
        [Tooltip("Nazev polozky")]
        [SerializeField] private CTextTranslation itemName;
        [Tooltip("Kolik energie potrebuje/nabizi (produkt/zdroj)")]
        [SerializeField] private Text energyAmountText;
        [Tooltip("Jak dlouho se bude craftit")]
        [SerializeField] private Text timeText;
        [Tooltip("Reference na gameobjekt komponenty s casem")]
        [SerializeField] private GameObject timeObject;

        public EBlockType Type { get; private set; }
        public float ProductTime { get; private set; }

        public bool IsActive { get; private set; }

        private CFusionManager fusionManager;
        private Image image;

        //--------------------------------------------------------------------------------------------------

        public void Awake()
        {
            CAssert.AutoCheck(this);
        }


        public void Init(EBlockType pFusionProduct, bool pIsEnergyItem)
        {
            // Cached so Select can pass clicks to the fusion manager.
            fusionManager = CSingleton<CInGameController>.Instance.crossMenu.GetFusionManager();
            // The entry's own background Image, faded by SetActive; Init must run before
            // SetActive, or image is null.
            image = GetComponent<Image>();

            Type = pFusionProduct;
            itemImage.sprite = CConfigBlocks.GetBlockSprite(pFusionProduct);
            itemName.key = "CrossMenu.FusionItem." + pFusionProduct.ToString();

            SProduct product;
            // A type missing from the map leaves product at its default, so its time shows as
            // 00:00.
            CConfigFusion.fusionCombosProduct.TryGetValue(pFusionProduct, out product);

            int resultEnergy;
            if (pIsEnergyItem)
            {
                // Energy items show the energy they give as fuel and hide the time column.
                timeObject.SetActive(false);
                CConfigFusion.fusionEnergy.TryGetValue(pFusionProduct, out resultEnergy);
            }
            else
            {
                // Zobrazeni casu v pozadovanem formatu
                ProductTime = product.produceTime;
                // The hundredths of a second; 2.5 is shown as "02:50".
                int hundredths = Mathf.RoundToInt((product.produceTime - (int)product.produceTime) * 100);
                // Whole seconds take at least two digits: 125.5 gives 125:50.
                timeText.text = ((int)product.produceTime).ToString("00") + ":" + hundredths.ToString("00");

                // Product entries show the energy they need instead.
                CConfigFusion.fusionCombosEnergy.TryGetValue(pFusionProduct, out resultEnergy);
            }

            energyAmountText.text = resultEnergy.ToString();
        }

        

        /// <summary>
        /// Zmeni sloupce v produktu (cas) i v energie dle pozadovaneho itemu.
        /// </summary>
        /// <param name="pIsEnergy">Zdali je energie nebo produkt</param>
        public void ChangeItemInfo(bool pIsEnergy)
        {
            int resultEnergy;
            // Same two views as in Init, built from the stored Type and ProductTime. ProductTime
            // is set only for entries initialised as products, so an energy entry switched to this
            // view shows 00:00.
            if (pIsEnergy)
            {
                timeObject.SetActive(false);
                CConfigFusion.fusionEnergy.TryGetValue(Type, out resultEnergy);
            }
            else
            {
                timeObject.SetActive(true);

                // Zobrazeni casu v pozadovanem formatu
                int hundredths = Mathf.RoundToInt((ProductTime - (int)ProductTime) * 100);
                timeText.text = ((int)ProductTime).ToString("00") + ":" + hundredths.ToString("00");

                CConfigFusion.fusionCombosEnergy.TryGetValue(Type, out resultEnergy);
            }

            energyAmountText.text = resultEnergy.ToString();
        }



        public void Select()
        {
            fusionManager.OnSelectItem(this);
        }


        /// <summary>
        /// Nastaveni obrazku a charakteru polozky - na aktivni polozku se da kliknout a zacraftit ji, na neaktivni pouze zobrazit
        /// </summary>
        /// <param name="pActive">Je item aktivni - da se craftit</param>
        /// <param name="pIntensity">Prusvitnost (0 az 1)</param>
        public void SetActive(bool isActivePrefab, bool pActive = false, float pIntensity = 1f)
        {
            gameObject.SetActive(isActivePrefab);

            // A hidden entry returns here and keeps its previous IsActive.
            if (!isActivePrefab) return;

            IsActive = pActive;

            // An intensity outside 0 to 1 is logged and the alpha is left as it was, though
            // IsActive has already changed.
            if (pIntensity < 0 || pIntensity > 1) { Debug.Log("Hodnota pruhlednosti musi byt v rozmezi 0 a 1"); return; }

            // The same alpha goes to the background and to the item icon.
            Color newColor = image.color;
            newColor.a = pIntensity;

            image.color = newColor;

            newColor = itemImage.color;
            newColor.a = pIntensity;

            itemImage.color = newColor;
        }
    }
}
