/*
 * Save-list entry that either names an existing save or acts as a "Create new" entry; all entries
 * share one name input field. Clicking copies an existing name into that field, or needs a typed
 * name for "Create new", and then opens a confirmation dialog. Confirming saves under the field's
 * text. In POI-editor mode it saves a POI built from the loaded chunks; otherwise it writes a
 * fresh map world. It then closes three menus.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;

namespace CraftingDead
{
    public class CUISaveWorldPoiButton : CMonoBehaviour
    {
        [Tooltip("Povinne. Nazev pozice/POI")]
        [SerializeField]
        private Text poiNameText;

        [SerializeField]
        [Tooltip("Povinne. Reference na worldname text.")]
        private InputField poiInputText;

        public void SetPoi(string pPoiName, InputField pPoiNameInputField)
        {
            // The field is shared by every button in the menu, so the last click decides which
            // name confirmation uses.
            poiInputText = pPoiNameInputField;
            poiNameText.text = pPoiName;
        }

        public void ButtonClick()
        {
            if (poiInputText != null)
            {
                // A "Create new" entry with an empty field does nothing, while an existing entry
                // overwrites whatever was typed.
                if (poiInputText.text == string.Empty && poiNameText.text == "Create new")
                {
                    return;
                }
                if (poiNameText.text != "Create new")
                {
                    poiInputText.text = poiNameText.text;
                }
            }
            CSingleton<CInGameController>.Instance.inGameManager.ShowMenu("ConfirmationDialogMenu", false);
        }

        public void ButtonDeniedClick()
        {
            CSingleton<CInGameController>.Instance.inGameManager.CloseActualMenu(true);
        }

        public void ButtonConfirmationClick(string pFileName)
        {
            // The name comes from the shared input field, filled by ButtonClick or typed by the
            // player.
            string fileName = poiInputText.text;
            CInGameController inGameController = CSingleton<CInGameController>.Instance;
            CStorage storage = CSingleton<CCraftingDead>.Instance.storage;
            if (CSingleton<CInGameController>.Instance.gameMode == CCraftingDead.EGameMode.EditorPoi)
            {
                CSerializedPoi poi = CreatePOI();
                storage.SavePoi(poi, fileName);
            }
            else
            {
                // An existing map save with this name is deleted first, so saving over it replaces
                // the save rather than merging into it.
                if (CStorage.WorldExistOnDisk(fileName, false))
                {
                    CStorage.DeleteSave(fileName, false);
                }
                storage.CreateWorldFolder(fileName, false);
                storage.SetWorldName(fileName, false);
                inGameController.world.SetName(fileName, CCraftingDead.EGameMode.EditorMap, CSingleton<CCraftingDead>.Instance.selectedTexturePack);
                // The folder and name are set before the chunks, world and player are written to
                // it. The chunks go first: saving them marks their columns, which the world keeps.
                inGameController.world.SaveAllChunks();
                storage.SaveWorld(inGameController.world, false);
                storage.SavePlayer(fileName, false);
                storage.OnWorldGenerated(fileName, false);
            }
            // Three closes, one more than loading, because the confirmation dialog is also open.
            inGameController.inGameManager.CloseActualMenu(true);
            inGameController.inGameManager.CloseActualMenu(true);
            inGameController.inGameManager.CloseActualMenu(true);
        }

        private CSerializedPoi CreatePOI()
        {
            // Parallel lists: the i-th block dictionary belongs to the i-th chunk position, both
            // taken in the order the dictionary enumerates.
            List<Dictionary<CPosition3, CBlock>> chunks = new List<Dictionary<CPosition3, CBlock>>();
            List<CPosition3> positions = new List<CPosition3>();

            foreach (KeyValuePair<CPosition3, CChunk> pair in CSingleton<CInGameController>.Instance.world.currentChunks)
            {
                chunks.Add(pair.Value.currentBlocks);
                positions.Add(pair.Value.position);
            }

            return new CSerializedPoi(chunks, positions);
        }
    }

}
