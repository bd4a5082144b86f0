/*
 * Plays game sounds through the shared sound manager. Each PlaySound overload turns one enum into
 * a pair of integers, its audio category and the enum value, and passes that pair to the base
 * class's integer PlaySound. The pair matches the GetCategory and GetId results of the clip asset
 * for the same enum. When the manager's Debug flag is set, each overload first logs the enum name
 * along with soundSource.
 */
using SolvoTix;
using SolvoTix.Audio;
using UnityEngine;

namespace CraftingDead
{
	public class CAudioHandle : CAudioHandleBase
	{

		public CAudioHandle (GameObject pObject) : base (pObject)
		{

		}

		/// <summary>
		/// Looks up the manager through GetManager on every read and casts it to CSoundManager to
		/// reach its Debug field.
		/// </summary>
		public bool Debug
		{
			get
			{
				return (GetManager () as CSoundManager).Debug;
			}
		}

		/// <summary>
		/// For example, pNpcType cast to int with the Npc category is the same key that a
		/// CNpcSoundClip holding that type reports.
		/// </summary>
		public AudioSource PlaySound (ENpcType pNpcType, bool pLoop = false, bool pIs2D = false)
		{
			if (Debug)
			{
				CDebug.Log ("Play " + pNpcType, soundSource);
			}
			return PlaySound ((int)CAudioCategory.Npc, (int)pNpcType, pLoop, pIs2D);
		}

		public AudioSource PlaySound (EOthersSound pOthersType, bool pLoop = false, bool pIs2D = false)
		{
			if (Debug)
			{
				CDebug.Log ("Play " + pOthersType, soundSource);
			}
			return PlaySound ((int)CAudioCategory.Others, (int)pOthersType, pLoop, pIs2D);
		}

		public AudioSource PlaySound (EWeaponType pWeaponType, bool pLoop = false, bool pIs2D = false)
		{
			if (Debug)
			{
				CDebug.Log ("Play " + pWeaponType, soundSource);
			}
			return PlaySound ((int)CAudioCategory.Weapon, (int)pWeaponType, pLoop, pIs2D);
		}

		public AudioSource PlaySound (EAmbientSound pAmbientSound, bool pLoop = false, bool pIs2D = false)
		{
			if (Debug)
			{
				CDebug.Log ("Play " + pAmbientSound, soundSource);
			}
			return PlaySound ((int)CAudioCategory.Ambient, (int)pAmbientSound, pLoop, pIs2D);
		}

		public AudioSource PlaySound (EPlayerSound pPlayerSound, bool pLoop = false, bool pIs2D = false)
		{
			if (Debug)
			{
				CDebug.Log ("Play " + pPlayerSound, soundSource);
			}
			return PlaySound ((int)CAudioCategory.Player, (int)pPlayerSound, pLoop, pIs2D);
		}

		#region implemented abstract members of CAudioHandleBase

		protected override CSoundManagerBase GetManager ()
		{
			return CSingleton<CCraftingDead>.Instance.soundManager;
		}

		#endregion
	}
}
