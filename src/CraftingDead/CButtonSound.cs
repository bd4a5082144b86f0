/*
 * Button sound component whose only addition to its base is getting the sound manager from the
 * CCraftingDead singleton.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;

namespace CraftingDead
{
	public class CButtonSound : CButtonSoundBase
	{
		#region implemented abstract members of CButtonSoundBase

		protected override CSoundManagerBase GetSoundManager ()
		{
			return CSingleton<CCraftingDead>.Instance.soundManager;
		}

		#endregion
	}
}
