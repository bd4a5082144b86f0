/*
 * Shows one bookmark object at a time: SetBookmark hides all, shows the one at the index and
 * records it in activeBookmark.
 */
namespace SolvoTix
{
	using UnityEngine;

	public class CBookmarks : MonoBehaviour
	{

		[SerializeField]
		private GameObject[]        bookmarkObjects;

		public  int activeBookmark
		{
			get;
			private set;
		}

		private void OnEnable()
		{
		}

		public void SetBookmark( int pBookmarkIndex )
		{

			foreach( GameObject bookmarkObject in bookmarkObjects )
			{
				bookmarkObject.SetActive( false );
			}

			bookmarkObjects[pBookmarkIndex].SetActive( true );

			activeBookmark = pBookmarkIndex;
		}

	}

}
