using UnityEngine;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Obsluha uvodniho menu
    /// </summary>
    public class CUIMainMenu : CMonoBehaviour
    {
        /// <summary>
        /// Event pro zmacknuti buttonu pro vytvoreni noveho sveta.
        /// </summary>
        public void ButtonCreateNewWorldAction()
        {
            CSingleton<CMainGameController>.Instance.MenuManager.ShowMenu("CreateNewWorld");
        }

        /// <summary>
        /// Event pro zmacknuti buttonu pro nastaveni.
        /// </summary>
        public void ButtonOptionsAction()
        {
            CSingleton<CMainGameController>.Instance.MenuManager.ShowMenu("OptionsMenu");
        }

        //! Event pro zmacknuti buttonu zobrazeni dalsi hry.
        public void ButtonMoreGamesAction()
        {
            CPromoManager.AppInfo lAppInfo = CSingleton<CPromoManager>.Instance.PromoAppInfo;
            // If no promo app info is available, a fixed more-games link is opened instead.
            if (lAppInfo != null) Application.OpenURL(lAppInfo.MoreGamesUrl);
            else Application.OpenURL("https://publisher.example/cf-moregames");
        }

        /// <summary>
        /// Event pro zmacknuti buttonu rate
        /// </summary>
        public void ButtonRate()
        {
            Application.OpenURL(CSolvoTix.GetGooglePlayURL());
        }
    }
}
