/*
 * Toggle sound component whose only addition to its base is getting the sound manager from the
 * CCraftingDead singleton.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

namespace CraftingDead
{
	public class CToogleSound : CToogleSoundBase
	{
		#region implemented abstract members of CToogleSoundBase

		protected override CSoundManagerBase GetSoundManager ()
		{
			return CSingleton<CCraftingDead>.Instance.soundManager;
		}

		#endregion
	}
}
