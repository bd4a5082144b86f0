namespace CraftingDead
{
    /// <summary>
    /// Trida reprezentujici napovedu pri prvnim spusteni hry.
    /// </summary>
    public class CUIStartHelp : UnityEngine.MonoBehaviour
    {
        void Update()
        {
            // The Escape key, which is the Android back button, works the same as OK.
            if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            {
                this.ButtonOK();
            }
        }

        /// <summary>
        /// Metoda, ktera je zavolana po stisknuti tlacitka OK.
        /// Zavre napovedu.
        /// </summary>
        public void ButtonOK()
        {
            // Sets the flag before closing, so the help is not shown on the next start.
            SolvoTix.CSingleton<CCraftingDead>.Instance.SetFirstStartHelpShown();
            SolvoTix.CSingleton<CInGameController>.Instance.inGameManager.CloseActualMenu(true);
        }
    }
}
