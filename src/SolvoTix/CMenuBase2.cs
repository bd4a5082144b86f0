/*
 * Holds the data for one menu: an optional name, its scene object, an optional parent menu and
 * whether it is shown as a modal window.
 */
namespace SolvoTix
{
    using UnityEngine;

    // Trieda pre definovanie jednotlivych menu v role, hracovi, atd.
    public class CMenuBase2 {
        
        public CMenuBase2 ( string pName, GameObject pMenu, CMenuBase pParentMenu = null, bool pModalWindow = false ) {

            name = pName;
            menuGameObject = pMenu;
            parentMenu = pParentMenu;
            modalWindow = pModalWindow;
        
        }
        /// <summary>
        /// This overload takes no name, so the name stays null.
        /// </summary>
        public CMenuBase2 ( GameObject pMenu, CMenuBase pParentMenu = null, bool pModalWindow = false ) : this ( null, pMenu, pParentMenu, pModalWindow ) { }

        public string name { get; set; }
        public GameObject menuGameObject { get; set; }
        public CMenuBase parentMenu { get; set; }
        public bool modalWindow { get; set; }
    }
}
