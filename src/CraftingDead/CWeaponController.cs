/*
 * Keeps at most one of the weapon objects active, picked through indexTable by the weapon material
 * of a block type. actualIndex stays -1 until the first SwitchType, so GetAnimator returns null
 * until then. Indices reach 3, so weapons needs four entries.
 */
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	public class CWeaponController : CMonoBehaviour
	{
		[SerializeField, Tooltip("Povinne. Zbrane daneho typu")]
		private GameObject[] weapons;

		private readonly Dictionary<EWeaponMaterial, int> indexTable = new Dictionary<EWeaponMaterial, int>
		{
			{EWeaponMaterial.Wooden, 0},
			{EWeaponMaterial.Stone, 1},
			{EWeaponMaterial.Iron, 2},
			{EWeaponMaterial.Gold, 3}
		};

		private int actualIndex;

		public CWeaponController()
		{
			actualIndex = -1;
		}

		#region MonoBehaviour

		private void Awake()
		{
			CAssert.AutoCheck(this);
		}
		
		#endregion
		
		public Animator GetAnimator()
		{
			if(actualIndex != -1)
				return weapons[actualIndex].GetComponent<Animator>();

			return null;
		}

		public void SwitchType(EBlockType pWeaponType)
		{
			
			var type = CConfigBlocks.GetWeaponMaterial(pWeaponType);
			// On a failed lookup newIndex stays 0, the first weapon.
			indexTable.TryGetValue(type, out var newIndex);
			
			if(actualIndex != newIndex)
			{
				
				if(actualIndex != -1)
					weapons[actualIndex].SetActive(false);
				
				weapons[newIndex].SetActive(true);
				
				actualIndex = newIndex;
				
			}

			// Bow types rerun CWeapon2.Init with the material on every call, even when the active
			// object is unchanged, so the UV variant follows the material.
			if (CConfigWeapons.IsWeaponType(pWeaponType, EWeaponType.Bow))
			{
				weapons[newIndex].GetComponent<CWeapon2>().Init(type);
			}
		}
	}
}
