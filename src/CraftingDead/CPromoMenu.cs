/*
 * Shows the current promoted app with its name and image. Install marks the app as installing and
 * opens its link, and Back closes the menu.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CPromoMenu : CraftingDead.CMonoBehaviour
    {
        [TooltipAttribute("Povinne. Text promo nabidky")]
        [SerializeField]
        private Text promoText;

        [TooltipAttribute("Povinne. Obrazek promo nabidky")]
        [SerializeField]
        private Image promoImage;

        private CPromoManager.AppInfo appInfo;

        private void Awake()
        {
            /// Kontrola public promennych.
            CAssert.AutoCheck(this);
        }

        private void OnEnable()
        {
            // Refreshed on every enable; when no promo is available, the text and image keep
            // whatever they showed last.
            appInfo = CSingleton<CPromoManager>.Instance.PromoAppInfo;
            if (appInfo != null)
            {
                promoText.text = "Install " + appInfo.Name;
                // The sprite covers the whole texture and uses a bottom-left pivot.
                promoImage.sprite = Sprite.Create(appInfo.Image, new Rect(0, 0, appInfo.Image.width, appInfo.Image.height), Vector2.zero);
            }
        }

        public bool IsPromoLoaded
        {
            get
            {
                // Reflects the last value read in OnEnable or ButtonInstall, not the manager's
                // current state.
                return appInfo != null;
            }
        }

        public void ButtonInstall()
        {
            appInfo = CSingleton<CPromoManager>.Instance.PromoAppInfo;
            if (appInfo != null)
            {
                CSingleton<CPromoManager>.Instance.SetAppInstalling();
                Application.OpenURL(appInfo.MoreGamesUrl);
            }
        }

        public void ButtonBack()
        {
            CSingleton<CInGameController>.Instance.inGameManager.CloseActualMenu();
        }
    }
}
