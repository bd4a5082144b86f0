using UnityEngine;
using UnityEngine.UI;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Ovladani jednoho buttonu pro nahrani pozice
    /// </summary>
    public class CUILoadGameButton : CMonoBehaviour
    {
        /// <summary>
        /// Povinne. Nazev ulozene pozice
        /// </summary>
        [TooltipAttribute("Povinne. Nazev ulozene pozice")]
        [SerializeField]
        private Text worldNameText;

        //! Nazev sveta, ktery se ma nahrat
        private string worldName;

        //! Je map, je save
        private bool isSave;

        //! Reference na rodice UI
        private CUILoadingBlockMenu parentUI;

        /// <summary>
        /// Nastavi informace o tomto buttonu
        /// </summary>
        /// <param name="pWorldName">Nazev sveta</param>
        /// <param name="pParentUI">Rodic, UI menu</param>
        /// <param name="pIndex">Index buttonu</param>
        /// <param name="pIsSave">Je to save?</param>
        public void Set(string pWorldName, CUILoadingBlockMenu pParentUI, int pIndex, bool pIsSave)
        {
            // The label is cut to 10 characters plus "...", e.g. "MyBigCastleWorld" shows as
            // "MyBigCastl...". The full name is kept for loading and deleting.
            if (pWorldName.Length > 10) worldNameText.text = pWorldName.Substring(0, 10) + "...";
            else worldNameText.text = pWorldName;
            worldName = pWorldName;
            parentUI = pParentUI;
            ButtonIndex = pIndex;
            isSave = pIsSave;
        }

        /// <summary>
        /// Index sveta.
        /// </summary>
        public int ButtonIndex;

        /// <summary>
        /// Event pro zmacknuti buttonu pro nahrani hry.
        /// </summary>
        public void ButtonClick()
        {
            // The event is sent before LoadGame, so it is logged even if the load fails.
            CSingleton<CCraftingDead>.Instance.ga.SendLogEvent(new EventHitBuilder().SetEventCategory("Game").SetEventAction("Load Game").SetEventLabel(worldName).SetEventValue(0));
            CSingleton<CCraftingDead>.Instance.LoadGame(worldName);
            CSingleton<CCraftingDead>.Instance.LoadGameScene();
        }

        /// <summary>
        /// Zobrazi dialog pro odstraneni pozice.
        /// </summary>
        public void ShowDialog()
        {
            // The parent menu must remember this button before the confirm dialog opens, because
            // RemoveSave acts on the button it remembered.
            parentUI.SetClickedButton(this);
            CSingleton<CMainGameController>.Instance.MenuManager.ShowMenu("RemoveSaveMapMenu", false);
        }

        /// <summary>
        /// Smazani pozice nebo ulozene pozice.
        /// </summary>
        public void RemoveSaveMap()
        {
            // isSave tells DeleteSave whether to remove a save or a map with the same name.
            CStorage.DeleteSave(worldName,isSave);
        }
    }
}
