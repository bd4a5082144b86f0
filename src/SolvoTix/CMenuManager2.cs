/*
 * Keeps menus in a registry by id and tracks the current menu, with a list of opened menus that
 * works as a stack. ShowMenu activates a menu and pushes it, first closing the current menu unless
 * the new one is its child or has parent id 0. CloseActualMenu hides the current menu, pops the
 * list and moves to its parent, or else to the newest remaining entry. Menus must be added with
 * AddMenu before ShowMenu looks up their ids.
 */
namespace SolvoTix
{
    using System.Collections.Generic;
    using UnityEngine;

    // Trieda pre ovladanie jednotlivych menu, definovanie pozadia, zobrazenia menu, tlačídla atd.
    public class CMenuManager2 : CExtendedMonoBehaviour {
        
        public CMenuIdBase actualMenu;
        private Dictionary < int, CMenuIdBase > menuDatabase = new Dictionary < int, CMenuIdBase > ( new CEnumComparer ());
        protected List < CMenuIdBase > openMenus = new List < CMenuIdBase > ();

        /// <summary>
        /// Compares ids directly and uses the id itself as its hash.
        /// </summary>
        class CEnumComparer : IEqualityComparer < int > 
        {
            public bool Equals ( int pX, int pY ) {
                return pX == pY;
            }

            public int GetHashCode ( int pObj ) {
                return pObj;
            }
        }

        private void Update()
        {

        }

        public void AddMenu ( CMenuIdBase pMenu ) { 
            
            if ( pMenu == null ) {
                CDebug.LogWarning ( pMenu + " object is null !" );
                return;
            }
            
            // Dictionary.Add throws if another menu already uses this id.
            menuDatabase.Add (pMenu.GetEnumId(), pMenu);
        }

        public void SetFirstMenu ( CMenuIdBase pFirstMenu ) {
            actualMenu = pFirstMenu;
        }
    
        // Funkcia načíta požadované menu
        public void ShowMenu(int pMenuId, bool pModal = false, bool pAnimation = true)
        {
            // An id that was never added throws KeyNotFoundException here.
            CMenuIdBase menuToShow = menuDatabase[pMenuId];
        
            Debug.Log("Show menu "+pMenuId + "[PARENTMENU:"+menuToShow.GetEnumParentId() + "]actual menu " + actualMenu );
        
            // Example: the current menu has id 5. A menu with parent 5 or parent 0 opens on top of
            // it, while a menu with parent 3 closes menu 5 first.
            if ( actualMenu != null && (menuToShow.GetEnumParentId ()  != actualMenu.GetEnumId ()  && menuToShow.GetEnumParentId () != 0))
            {
                CloseActualMenu();
            }
        
            actualMenu = menuDatabase[pMenuId];
        
            actualMenu.gameObject.SetActive(true);
            openMenus.Add(actualMenu);
        }

        // Funkcia vypne aktualne otvorene menu a zavola predchadzajuce menu.
        public void CloseActualMenu()
        {
            if (actualMenu != null)
            {
                actualMenu.gameObject.SetActive(false);
            }
            
            Debug.Log("Close menu " + actualMenu);

            if ( openMenus.Count > 0 ) {
                openMenus.RemoveAt ( openMenus.Count - 1 );
            }

            // If the parent id is not registered, the newest remaining open menu becomes current.
            // If there is neither, the hidden menu stays in actualMenu.
            if ( actualMenu != null && menuDatabase.ContainsKey ( actualMenu.GetEnumParentId () ) ) {
                actualMenu = menuDatabase [ actualMenu.GetEnumParentId() ];
                Debug.Log ( "actualMenu = " +actualMenu);
            } else if ( openMenus.Count > 0 ) {
                actualMenu = openMenus [ openMenus.Count - 1 ];
            }
        }

        /// <summary>
        /// Get actual menu
        /// </summary>
        private CMenuIdBase GetActualMenu()
        {
            return actualMenu;
        }
    }
}
