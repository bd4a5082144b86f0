/*
 * Holds what CMenuManager knows about one menu: its name, GameObject, parent menu and modal flag,
 * plus the CAnimatedMenuComponent on that GameObject, looked up on first use and cached.
 */
namespace SolvoTix
{
	using UnityEngine;

	public class CMenuBase
	{

		public CMenuBase( string pName, GameObject pMenu, CMenuBase pParentMenu = null, bool pModalWindow = false )
		{
			name                    = pName;
			menuGameObject          = pMenu;
			parentMenu              = pParentMenu;
			modalWindow             = pModalWindow;
		}


		/// <summary>
		/// Leaves the name null; CMenuManager.AddMenu(string, CMenuBase) assigns it before
		/// registering.
		/// </summary>
		public CMenuBase( GameObject pMenu, CMenuBase pParentMenu = null, bool pModalWindow = false )
			: this( null, pMenu, pParentMenu, pModalWindow )
		{}

		public string name
		{
			get;
			set;
		}

		public GameObject menuGameObject
		{
			get;
			set;
		}

		public CMenuBase parentMenu
		{
			get;
			set;
		}

		public bool modalWindow
		{
			get;
			set;
		}

		private CAnimatedMenuComponent _animatedMenuComponent;

		public CAnimatedMenuComponent animatedMenuComponent
		{
			get
			{
				if( _animatedMenuComponent == null )
				{
					_animatedMenuComponent = menuGameObject.GetComponent<CAnimatedMenuComponent>();
				}

				return _animatedMenuComponent;
			}
		}

	}

}
