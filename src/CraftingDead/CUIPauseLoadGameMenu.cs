using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CUIPauseLoadGameMenu : CMonoBehaviour
    {

        /// <summary>
        /// Metoda, ktera je volana po kliku na tlacitko Zpet.
        /// Zavre herni menu.
        /// </summary>
        public void ButtonBack()
        {
            CSingleton<CInGameController>.Instance.inGameManager.CloseActualMenu(true);
        }
    }

}
