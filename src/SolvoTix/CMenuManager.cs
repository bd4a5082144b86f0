/*
 * Keeps named menus in a dictionary and switches between them one switch at a time. Each switch
 * clears canSwitchMenu, counts the hides and shows it will start, and hides before it shows. Each
 * of these goes to the menu's CAnimatedMenuComponent or toggles the GameObject directly, and
 * reports back through OnMenuActionFinished; the lock lifts when the count reaches zero. Requests
 * made while locked are dropped. Showing a modal menu pauses play through showMenuAction if set,
 * otherwise through Time.timeScale.
 */
namespace SolvoTix
{
	using UnityEngine;
	using System.Collections.Generic;
	using System;

	public class CMenuManager : MonoBehaviour
	{

		public bool                 showMenu
		{
			get;
			private set;
		}

		/// <summary>
		/// Name of the menu last shown, empty while none is; hiding clears it and showing sets it.
		/// </summary>
		protected string            actualShowingMenu       = "";

		protected Dictionary<string, CMenuBase> menuDictionary = new Dictionary<string, CMenuBase>();

		private bool                canSwitchMenu           = true;


		/// <summary>
		/// Hides and shows still running in the current switch, animated or not; canSwitchMenu
		/// stays false until it reaches zero.
		/// </summary>
		private int                 activeAnimations;
		private Action<string>      screenGoogleAnalyticsMenuAction;
		private Action<bool>        showMenuAction;



		public string GetActualMenu()
		{
			return actualShowingMenu;
		}

		public bool IsAnyMenuActive()
		{
			return showMenu;
		}

		public void AddMenu( string pMenuName, GameObject pMenuGameObject, bool pModalWindow = false )
		{
			if( pMenuGameObject == null )
			{
				CDebug.LogWarning( pMenuName + " object is null !" );
			}

			AddMenu( pMenuName, new CMenuBase( pMenuGameObject, null, pModalWindow ) );
		}

		public void AddMenu( CAddMenuComponent pComponent )
		{
			AddMenu( pComponent.menuName, pComponent.menuBase );
		}

		public void AddMenu( string pMenuName, CMenuBase pMenuBase )
		{
			if( pMenuBase == null )
			{
				CDebug.LogError( "pMenuObject is null !!" );
				return;
			}

			pMenuBase.name = pMenuName;

			AddMenu( pMenuBase );
		}

		public void AddMenu( CMenuBase pMenuBase )
		{
			if( pMenuBase == null )
			{
				CDebug.LogError( "pMenuObject is null !!" );
				return;
			}

			// Names must be unique, as Dictionary.Add throws ArgumentException for a name already
			// registered; the animated component is then handed this manager so it can report
			// completions.
			menuDictionary.Add( pMenuBase.name, pMenuBase );


			CAnimatedMenuComponent comp = pMenuBase.animatedMenuComponent;
			if( comp != null )
			{
				comp.Init( this );
			}
		}

		public GameObject GetMenuObject( string pNameMenu )
		{
			// An unregistered name throws KeyNotFoundException.
			return menuDictionary[pNameMenu].menuGameObject;
		}

		public CMenuBase GetMenu( string pNameMenu )
		{
			return menuDictionary[pNameMenu];
		}




		public virtual void ShowMenu( string pNameMenu )
		{
			ShowMenu( pNameMenu, true );
		}

		public virtual void ShowMenu( string pNameMenu, bool pHideParentMenu )
		{
			if( !canSwitchMenu )
			{
				return;
			}

			canSwitchMenu                   = false;

			CMenuBase showMenuComp          = menuDictionary[pNameMenu];

			// It is the parent of the requested menu that is hidden, not the menu now shown:
			// showing "Options" whose parent is "Main" hides Main and shows Options, counting 2,
			// while a menu without a parent counts 1.
			CMenuBase hideComp              = pHideParentMenu
				? showMenuComp.parentMenu
				: null;

			CountActiveAnimations( hideComp, showMenuComp, false );

			// Hide runs before show because HideMenu clears actualShowingMenu, which ShowMenu then
			// sets to the new name.
			HideMenu( hideComp );
			ShowMenu( showMenuComp );

			if( showMenuComp.modalWindow )
			{
				SetPause( true );
			}
		}

		public bool MenuShowAction( string pNameMenu )
		{
			// Toggle: the shown menu closes and false is returned; with no menu shown the menu
			// opens; with another menu shown nothing changes and true is returned.
			if( showMenu && pNameMenu == actualShowingMenu )
			{
				CloseActualMenu( true );
				return false;
			}
			if( !showMenu )
			{
				ShowMenu( pNameMenu );
				return true;
			}
			return true;
		}

		public virtual void ShowMenuCloseActualMenu( string pNameMenu )
		{
			if( !canSwitchMenu )
			{
				return;
			}

			canSwitchMenu                   = false;

			// Unlike ShowMenu, this hides whatever is shown now, or nothing when no menu is shown.
			CMenuBase hideComp              = String.IsNullOrEmpty( actualShowingMenu ) ? null : menuDictionary[actualShowingMenu];
			CMenuBase showComp              = menuDictionary[pNameMenu];

			CountActiveAnimations( hideComp, showComp, false );

			HideMenu( hideComp );
			ShowMenu( showComp );
		}



		public virtual void CloseActualMenu( bool pOpenParentMenu = true )
		{

			if( !canSwitchMenu || String.IsNullOrEmpty( actualShowingMenu ) )
			{
				return;
			}

			canSwitchMenu                   = false;


			CMenuBase hideComp              = menuDictionary[actualShowingMenu];
			// The return variants replay the animations captured in Awake; with pOpenParentMenu
			// the parent comes back, otherwise nothing is shown.
			CMenuBase showComp              = pOpenParentMenu
				? hideComp.parentMenu
				: null;

			CountActiveAnimations( hideComp, showComp, false );

			ReturnHideMenu( hideComp );

			// Play resumes only when the modal returns to a top-level menu, one whose own parent
			// is null, or to no menu at all.
			if( hideComp.modalWindow
				&& ( showComp == null || showComp.parentMenu == null ) )
			{
				SetPause( false );
			}

			ReturnShowMenu( showComp );
		}



		public virtual void CloseAllMenus()
		{
			if( !canSwitchMenu )
			{
				return;
			}

			canSwitchMenu                   = false;
			// One count is held until every menu is hidden, so instant hides cannot unlock early.
			activeAnimations++;

			foreach( CMenuBase comp in menuDictionary.Values )
			{
				CountActiveAnimations( comp, null, true );
				HideMenu( comp );
				// A modal menu at the top two levels, with no parent or no grandparent, resumes
				// play.
				if( comp.modalWindow && ( comp.parentMenu == null || comp.parentMenu.parentMenu == null ) )
				{
					SetPause( false );
				}
			}

			OnMenuActionFinished();
		}


		public void OnMenuActionFinished()
		{
			// Called by CAnimatedMenuComponent when a transition ends, and directly for menus
			// without one.
			activeAnimations--;

			// Clamped so that an extra completion cannot push it below zero.
			if( activeAnimations < 0 )
			{
				activeAnimations = 0;
			}

			if( activeAnimations == 0 )
			{
				canSwitchMenu = true;
			}
		}

		public void SetGoogleAnalytics( Action<string> pAction )
		{
			screenGoogleAnalyticsMenuAction = pAction;
		}


		public void SetShowMenuAction( Action<bool> pAction )
		{
			showMenuAction = pAction;
		}


		private void Start()
		{
			showMenu = false;
		}

		private void ShowMenu( CMenuBase pMenu )
		{
			if( pMenu == null )
			{
				return;
			}

			// State is set before the show starts, so for an unanimated menu the count may reach
			// zero and unlock inside this call.
			showMenu = true;
			actualShowingMenu = pMenu.name;
			SetScreenGoogleAnalytics( actualShowingMenu );

			CAnimatedMenuComponent comp = pMenu.animatedMenuComponent;
			if( comp != null )
			{
				comp.Show();
			}
			else
			{
				pMenu.menuGameObject.SetActive( true );
				OnMenuActionFinished();
			}
		}

		private void ReturnShowMenu( CMenuBase pMenu )
		{
			if( pMenu == null )
			{
				return;
			}

			showMenu = true;
			actualShowingMenu = pMenu.name;
			SetScreenGoogleAnalytics( actualShowingMenu );

			CAnimatedMenuComponent comp = pMenu.animatedMenuComponent;
			if( comp != null )
			{
				comp.ReturnShow();
			}
			else
			{
				pMenu.menuGameObject.SetActive( true );
				OnMenuActionFinished();
			}
		}

		private void HideMenu( CMenuBase pMenu )
		{
			if( pMenu == null )
			{
				return;
			}

			showMenu = false;
			actualShowingMenu     = String.Empty;

			CAnimatedMenuComponent comp = pMenu.animatedMenuComponent;
			if( comp != null )
			{
				comp.Hide();
			}
			else
			{
				pMenu.menuGameObject.SetActive( false );
				OnMenuActionFinished();
			}
		}

		private void ReturnHideMenu( CMenuBase pMenu )
		{
			if( pMenu == null )
			{
				return;
			}

			showMenu = false;
			actualShowingMenu     = String.Empty;

			CAnimatedMenuComponent comp = pMenu.animatedMenuComponent;
			if( comp != null )
			{
				comp.ReturnHide();
			}
			else
			{
				pMenu.menuGameObject.SetActive( false );
				OnMenuActionFinished();
			}
		}

		private void CountActiveAnimations( CMenuBase pMenuBase1, CMenuBase pMenuBase2, bool pAdditive = false )
		{
			// Non-additive calls start a new switch by resetting the count; CloseAllMenus passes
			// additive to sum all its menus on top of the held count.
			if( !pAdditive )
			{
				activeAnimations = 0;
			}

			// A menu without animation counts too, as it reports completion at once.
			if( pMenuBase1 != null )
			{
				activeAnimations++;
			}

			if( pMenuBase2 != null )
			{
				activeAnimations++;
			}
		}

		private void SetScreenGoogleAnalytics( string pMenu )
		{
			if( screenGoogleAnalyticsMenuAction != null )
			{
				screenGoogleAnalyticsMenuAction( pMenu );
			}
		}

		private void SetPause( bool pState )
		{
			// A set showMenuAction takes over pausing completely; otherwise the time scale goes to
			// 0 or back to 1.
			if( pState )
			{
				if( showMenuAction != null )
				{
					showMenuAction( true );
				}
				else
				{
					Time.timeScale = 0f;
				}
			}
			else
			{
				if( showMenuAction != null )
				{
					showMenuAction( false );
				}
				else
				{
					Time.timeScale = 1f;
				}
			}
		}

	}

}
