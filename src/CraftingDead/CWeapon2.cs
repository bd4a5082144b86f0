/*
 * Switches a weapon's texture among material variants by moving mesh UVs within an atlas. It also
 * forwards attack, shoot, bow-reset and damage events to the hand picker. Awake scales the
 * per-material offsets once. Init shifts the UVs by the difference between the new and current
 * offsets and records the new index. OnDestroy shifts the shared mesh back to entry 0.
 */
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;

namespace CraftingDead
{
	public class CWeapon2 : CMonoBehaviour
	{
		
		[SerializeField, CanBeNull, Tooltip("Pokud je model sdileny pouze s offsetovanim, pak hodit referenci z decka")]
		private SkinnedMeshRenderer meshRenderer;
		
		[SerializeField, Tooltip("Pozice UV v texture AtlasTools pro vsechny typy zbrane")]
		private Vector2[] offsetUV = null;
		
		[SerializeField, CanBeNull, Tooltip("Pokud je druhy model sdileny pouze s offsetovanim, pak hodit referenci z decka")]
		private MeshFilter meshFilter2;
		
		[SerializeField, Tooltip("Offset v texture AtlasTools pro druhy mesh filter")]
		private Vector2[] offsetUV2 = null;

		/// <summary>
		/// Index into both offset arrays for the variant the UVs now show. It starts at 0, so the
		/// first Init measures its shift from entry 0.
		/// </summary>
		private int activeMaterial;

		private CHandPicker handPicker;

		#region MonoBehaviour

		private void Awake()
		{
			handPicker = CInGameController.Instance.handPicker;
			activeMaterial = 0;
		
			// One loop scales both arrays over offsetUV's length, so offsetUV2 needs at least as
			// many entries.
			var count = offsetUV.Length;

			for (var i = 0; i < count; ++i)
			{
				offsetUV[i] *= 0.125f;
				offsetUV2[i] *= 0.125f;
			}
		}

		/// <summary>
		/// The shared mesh is an asset-wide mesh, so the shift from cell 0 that Init made is taken
		/// back off to restore it for others.
		/// </summary>
		private void OnDestroy()
		{
			if (meshRenderer != null)
			{
				var uv = meshRenderer.sharedMesh.uv;
				var count = uv.Length;

				for (var i = 0; i < count; ++i)
					uv[i] -= offsetUV[activeMaterial] - offsetUV[0];

				meshRenderer.sharedMesh.uv = uv;
			}
		}

		#endregion

		public void Init(EWeaponMaterial pWeaponMaterial)
		{
			var newMaterial = (int)pWeaponMaterial;
			
			// Example: active 0 at (0, 0) and new 2 at (0.25, 0) give (0.25, 0), added to every
			// UV. Asking for the current material again gives a zero shift.
			var offsetDelta = offsetUV[newMaterial] - offsetUV[activeMaterial];

			if (meshRenderer != null)
			{
				// sharedMesh is edited in place, so every renderer using that mesh sees the shift.
				var uv = meshRenderer.sharedMesh.uv;
				var count = uv.Length;
			
				for (var i = 0; i < count; ++i)
					uv[i] += offsetDelta;

				meshRenderer.sharedMesh.uv = uv;
			}

			offsetDelta = offsetUV2[newMaterial] - offsetUV2[activeMaterial];

			if (meshFilter2 != null)
			{
				var uv = meshFilter2.mesh.uv;
				var count = uv.Length;

				for(var i = 0; i < count; ++i)
					uv[i]  += offsetDelta;
			
				meshFilter2.mesh.uv = uv;
			}

			activeMaterial = newMaterial;
		}

		public void Attack()
		{
			handPicker.Attack();
		}

		public void Shoot()
		{
			// Passes the second mesh's offset for the current material.
			handPicker.Shoot(offsetUV2[activeMaterial]);
		}

		public void ResetBow()
		{
			handPicker.ResetBow();
		}

		public void EnableDamage()
		{
			handPicker.EnableDamage();
		}
	}
}
