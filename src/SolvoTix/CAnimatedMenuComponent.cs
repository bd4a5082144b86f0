/*
 * Plays the show and hide transitions of one menu for CMenuManager, which must be passed in
 * through Init first, since every path ends by calling its OnMenuActionFinished. Swipe and scale
 * move every child of the animated object into a helper container sized to the menu and tween the
 * container; after hiding, they return the children and destroy the container. Fade runs through
 * the scene fade singleton. Show and Hide use the current public animations, while ReturnShow and
 * ReturnHide use the ones captured in Awake.
 */
namespace SolvoTix
{
	using UnityEngine;
	using UnityEngine.UI;

	public class CAnimatedMenuComponent : MonoBehaviour
	{

		public enum EAnimationType
		{
			None       = 0,
			SwipeRight = 1,
			SwipeLeft  = 2,
			SwipeUp    = 3,
			SwipeDown  = 4,
			Scale      = 5,
			Fade       = 6
		}

		[Tooltip( "Reference na rodice menu. (ak je prazdne, pouzije sa aktualny GameObject)") ]
		[SerializeField]
		private GameObject  customCanvasGameObject;

		[Tooltip( "Dlzka trvania animacie (sekundy)") ]
		[SerializeField]
		private float                   animationDuration   = 0.5f;

		[Tooltip( "Velkost menu (ak je 0, zoberie sa velkost Canvasu)") ]
		[SerializeField]
		private Vector2                 menuSize;



		/// <summary>
		/// Name of the helper container; CreateSubCanvas returns at once when the animated object
		/// already bears it, so one container is never nested in another.
		/// </summary>
		private const string            animatedMenuHelperContainerGameObject = "@AnimatedMenuHelperContainer";

		public EAnimationType           showAnimation;

		public EAnimationType           hideAnimation;
		protected EAnimationType        returnBaseShowAnimation;
		protected EAnimationType        returnBaseHideAnimation;

		private CMenuManager            cMenuManager;
		/// <summary>
		/// The object whose children are animated: customCanvasGameObject or this GameObject,
		/// replaced by the helper container while a transition needs it.
		/// </summary>
		private GameObject              canvasGameObject;
		private RectTransform           transformComponent;

		private Vector3                 defaultPos;
		private Vector3                 defaultScale;

		private bool                    isInited;

		/// <summary>
		/// Scale transitions grow from or shrink to minScale, which CreateSubCanvas sets to
		/// defaultScale times this, giving (0.1, 0.1, 0.1).
		/// </summary>
		private float                   scaleAnimationMinScale  = 0.1f;
		private Vector3                 minScale                = Vector3.zero;

		private CSceneFadeOutSingleton cSceneFadeOutSingleton
		{
			get{ return CSingleton<CSceneFadeOutSingleton>.Instance; }
		}

		private void Awake()
		{
			returnBaseShowAnimation = showAnimation;
			returnBaseHideAnimation = hideAnimation;

			if( !isInited )
			{
				InitDefaultVariables();
			}
		}

		private void CreateSubCanvas()
		{
			if( !isInited )
			{
				InitDefaultVariables();
			}

			if( canvasGameObject.name == animatedMenuHelperContainerGameObject )
			{
				return;
			}

			Transform animatedMenuHelperContainerNode = transform.Find( animatedMenuHelperContainerGameObject );
			GameObject animatedMenuHelperContainer = animatedMenuHelperContainerNode != null ? animatedMenuHelperContainerNode.gameObject : new GameObject( animatedMenuHelperContainerGameObject );


			// A zero or negative area falls back to the CanvasScaler reference resolution, e.g.
			// menuSize (0, 0) with a 1080 x 1920 reference becomes 1080 x 1920, the distance a
			// swipe travels.
			if( menuSize.x * menuSize.y <= 0 )
			{
				CanvasScaler canvasScaler = canvasGameObject.GetComponent<CanvasScaler>();
				if( canvasScaler != null )
				{
					menuSize = canvasScaler.referenceResolution;
				}
				else
				{
					CDebug.LogError( "CustomCanvasGameObject neobsahuje CanvasScaler componentu. Nastavte MenuSize manualne." );
				}
			}

			// A GameObject created with new has a plain Transform, so the RectTransform is added
			// here to give the container a size and an anchored position.
			RectTransform animatedMenuHelperContainerRectTransform = animatedMenuHelperContainer.GetComponent<RectTransform>();
			if( animatedMenuHelperContainerRectTransform == null )
			{
				animatedMenuHelperContainerRectTransform                = animatedMenuHelperContainer.AddComponent<RectTransform>();
			}

			animatedMenuHelperContainerRectTransform.sizeDelta          = menuSize;

			// The count is taken first and GetChild(0) is used every time, because each SetParent
			// removes that child and shifts the next one to index 0.
			int uiChildCount = canvasGameObject.transform.childCount;
			for( int i = 0; i < uiChildCount; ++i )
			{
				canvasGameObject.transform.GetChild( 0 ).SetParent( animatedMenuHelperContainer.transform, false );
			}
			animatedMenuHelperContainer.transform.SetParent( canvasGameObject.transform, false );
			canvasGameObject        = animatedMenuHelperContainer;
			transformComponent      = animatedMenuHelperContainerRectTransform;

			defaultScale            = Vector3.one;
			defaultPos              = Vector2.zero;
			minScale                = defaultScale * scaleAnimationMinScale;
		}

		private void RemoveSubCanvas()
		{
			// canvasGameObject is reset to the original object before the check, so without a
			// container helperContainer equals it and the method returns having changed nothing.
			GameObject helperContainer = canvasGameObject;
			canvasGameObject        = customCanvasGameObject != null ? customCanvasGameObject : gameObject;

			if( helperContainer == canvasGameObject )
			{
				return;
			}

			int uiChildCount = helperContainer.transform.childCount;
			for( int i = 0; i < uiChildCount; ++i )
			{
				helperContainer.transform.GetChild( 0 ).SetParent( canvasGameObject.transform, false );
			}

			Destroy( helperContainer );
		}

		public void Init( CMenuManager pMenuManager )
		{
			cMenuManager = pMenuManager;
		}

		protected void InitDefaultVariables()
		{
			isInited            = true;

			// GameObject pre animovanie
			canvasGameObject    = customCanvasGameObject != null ? customCanvasGameObject : gameObject;
		}


		private void DoEnteringAnimation( EAnimationType pAnimation )
		{
			// A disabled component or an object already active in the hierarchy skips the
			// transition: the menu is simply shown and the manager told at once.
			if( !enabled || gameObject.activeInHierarchy )
			{
				gameObject.SetActive( true );
				cMenuManager.OnMenuActionFinished();
				return;
			}

			switch( pAnimation )
			{
			case EAnimationType.None:
				gameObject.SetActive( true );
				cMenuManager.OnMenuActionFinished();
				break;
			case EAnimationType.SwipeRight:
				gameObject.SetActive( true );
				CreateSubCanvas();
				// SwipeRight places the container one menu width to the left and tweens x back to
				// 0, e.g. -1080 to 0, so it enters moving right; the other swipes mirror this.
				MoveAnchorX( -menuSize.x );
				LeanTween.value( canvasGameObject, MoveAnchorX, -menuSize.x, 0, animationDuration ).setOnComplete( OnEnteringAnimationFinished ).init();
				break;
			case EAnimationType.SwipeLeft:
				gameObject.SetActive( true );
				CreateSubCanvas();
				MoveAnchorX( menuSize.x );
				LeanTween.value( canvasGameObject, MoveAnchorX, menuSize.x, 0, animationDuration ).setOnComplete( OnEnteringAnimationFinished ).init();
				break;
			case EAnimationType.SwipeUp:
				gameObject.SetActive( true );
				CreateSubCanvas();
				MoveAnchorY( -menuSize.y );
				LeanTween.value( canvasGameObject, MoveAnchorY, -menuSize.y, 0, animationDuration ).setOnComplete( OnEnteringAnimationFinished ).init();
				break;
			case EAnimationType.SwipeDown:
				gameObject.SetActive( true );
				CreateSubCanvas();
				MoveAnchorY( menuSize.y );
				LeanTween.value( canvasGameObject, MoveAnchorY, menuSize.y, 0, animationDuration ).setOnComplete( OnEnteringAnimationFinished ).init();
				break;
			case EAnimationType.Scale:
				// Here the container is built before activation, and its scale is set to minScale
				// before the tween so it grows from a tenth up to defaultScale.
				CreateSubCanvas();
				gameObject.SetActive( true );
				transformComponent.localScale = minScale;
				LeanTween.scale( canvasGameObject, defaultScale, animationDuration ).setOnComplete( OnEnteringAnimationFinished ).init();
				break;
			case EAnimationType.Fade:
				FadeInOut( true );
				break;
			}
		}

		private void DoExitingAnimation( EAnimationType pAnimation )
		{
			// A disabled component or an already inactive object finishes at once; the finish
			// still deactivates, resets and reports.
			if( !enabled || !gameObject.activeInHierarchy )
			{
				OnExitingAnimationFinished();
				return;
			}

			switch( pAnimation )
			{
			case EAnimationType.None:
				OnExitingAnimationFinished();
				break;
			case EAnimationType.SwipeRight:
				CreateSubCanvas();
				// Exits start from anchored 0 and move one menu size away: SwipeRight to +width,
				// SwipeLeft to -width, SwipeUp to +height, SwipeDown to -height.
				LeanTween.value( canvasGameObject, MoveAnchorX, 0, menuSize.x, animationDuration ).setOnComplete( OnExitingAnimationFinished );
				break;
			case EAnimationType.SwipeLeft:
				CreateSubCanvas();
				LeanTween.value( canvasGameObject, MoveAnchorX, 0, -menuSize.x, animationDuration ).setOnComplete( OnExitingAnimationFinished );
				break;
			case EAnimationType.SwipeUp:
				CreateSubCanvas();
				LeanTween.value( canvasGameObject, MoveAnchorY, 0, menuSize.y, animationDuration ).setOnComplete( OnExitingAnimationFinished );
				break;
			case EAnimationType.SwipeDown:
				CreateSubCanvas();
				LeanTween.value( canvasGameObject, MoveAnchorY, 0, -menuSize.y, animationDuration ).setOnComplete( OnExitingAnimationFinished );
				break;
			case EAnimationType.Scale:
				CreateSubCanvas();
				LeanTween.scale( canvasGameObject, minScale, animationDuration ).setOnComplete( OnExitingAnimationFinished );
				break;
			case EAnimationType.Fade:
				FadeInOut( false );
				break;
			}
		}

		private void MoveAnchorX( float x )
		{
			Vector3 pos = transformComponent.anchoredPosition;
			pos.x = x;
			transformComponent.anchoredPosition = pos;
		}

		private void MoveAnchorY( float y )
		{
			Vector3 pos = transformComponent.anchoredPosition;
			pos.y = y;
			transformComponent.anchoredPosition = pos;
		}

		private void FadeInOut( bool actualMenuActive )
		{
			// Two phases: when the first ends the menu is switched to actualMenuActive, then the
			// second runs and its end reports to the manager.
			cSceneFadeOutSingleton.StartScenePlay( animationDuration, ()=>OnScenePlayEnded( actualMenuActive ) );
		}

		private void OnScenePlayEnded( bool actualMenuActive )
		{
			gameObject.SetActive( actualMenuActive );
			cSceneFadeOutSingleton.StartSceneEnd( animationDuration, OnSceneEndEnded );
		}

		private void OnSceneEndEnded()
		{
			cMenuManager.OnMenuActionFinished();
		}

		public void Show()
		{
			DoEnteringAnimation( showAnimation );
		}

		public void ReturnShow()
		{
			DoEnteringAnimation( returnBaseShowAnimation );
		}

		public void Hide()
		{
			DoExitingAnimation( hideAnimation );
		}

		public void ReturnHide()
		{
			DoExitingAnimation( returnBaseHideAnimation );
		}

		private void OnEnteringAnimationFinished()
		{
			cMenuManager.OnMenuActionFinished();
		}

		private void OnExitingAnimationFinished()
		{
			// Position is reset on the container before RemoveSubCanvas hands its children back
			// and destroys it; transformComponent is null when no container was ever built, and
			// the checks skip the reset then.
			gameObject.SetActive( false );
			if( transformComponent != null )
			{
				transformComponent.anchoredPosition = defaultPos;
			}
			RemoveSubCanvas();
			if( transformComponent != null )
			{
				transformComponent.localScale       = defaultScale;
			}
			cMenuManager.OnMenuActionFinished();
		}

	}

}
