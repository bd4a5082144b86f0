/*
 * Load-list entry that shows a saved name and, on click, loads it as a map in map-editor mode or
 * as a POI otherwise. It then closes menus.
 */
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUILoadWorldPoiButton : CMonoBehaviour
    {
        [Tooltip("Nazev pozice nebo POI")]
        [SerializeField]
        private Text nameText;

        public void SetPoi(string pPoiName)
        {
            nameText.text = pPoiName;
        }

        public void ButtonClick()
        {
            CInGameController gameController = CSingleton<CInGameController>.Instance;
            if (CSingleton<CCraftingDead>.Instance.gameMode == CCraftingDead.EGameMode.EditorMap)
            {
                gameController.world.poiGenerator.LoadMap(nameText.text);
            }
            else
            {
                gameController.world.poiGenerator.LoadPoi(nameText.text);
            }

            // Called twice, so two levels of open menus are closed after the load.
            gameController.inGameManager.CloseActualMenu(true);
            gameController.inGameManager.CloseActualMenu(true);
        }
    }

}
