/*
 * Lazily builds one CMenuBase per GameObject from the inspector name and modal flag, chained to
 * the menu of parentGameObject, for registration through CMenuManager.AddMenu(CAddMenuComponent).
 */
namespace SolvoTix
{

	using UnityEngine;

	public class CAddMenuComponent : MonoBehaviour
	{

		[SerializeField]
		private string              nameMenu;

		[SerializeField]
		private GameObject          parentGameObject;

		[SerializeField]
		private bool                modal;

		private CMenuBase           _parentMenuBase;
		private CMenuBase           _menuBase;

		public string menuName
		{
			get{ return nameMenu; }
		}

		public bool isModal
		{
			get{ return modal; }
		}

		public CMenuBase parentMenuBase
		{
			get
			{
				if( ( _parentMenuBase      == null ) &&
					( parentGameObject     != null ) )
				{
					// parentGameObject must carry a CAddMenuComponent; reading its menuBase builds
					// the parent's CMenuBase first, so the whole chain is built on first use.
					_parentMenuBase        = parentGameObject.GetComponent<CAddMenuComponent>().menuBase;
				}
				return _parentMenuBase;
			}
		}

		public CMenuBase menuBase
		{
			get
			{
				if( _menuBase       == null )
				{
					_menuBase           = new CMenuBase( nameMenu, gameObject, parentMenuBase, modal );
				}
				return _menuBase;
			}
		}

		[System.Obsolete( "Pouzit menuName" )]
		public string GetNameMenu()
		{
			return nameMenu;
		}

	}

}
