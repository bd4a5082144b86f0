/*
 * Copies the inspector-set return show and hide animations into the base component's fields on
 * Awake, then runs the base default setup.
 */
using UnityEngine;

namespace SolvoTix
{
	public class CAdvancedAnimatedMenuComponent : CAnimatedMenuComponent
	{
		public EAnimationType returnShowAnimation;
		public EAnimationType returnHideAnimation;

		private void Awake()
		{
			returnBaseShowAnimation = returnShowAnimation;
			returnBaseHideAnimation = returnHideAnimation;
			InitDefaultVariables();
		}
	}
}
