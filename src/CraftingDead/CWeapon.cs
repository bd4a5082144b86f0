/*
 * Forwards a held weapon's attack and damage animation events to the hand picker. In Awake it
 * shifts the UVs of an optional mesh by a per-weapon offset into a texture atlas.
 */
using SolvoTix;
using JetBrains.Annotations;
using UnityEngine;

namespace CraftingDead
{
	public class CWeapon : CMonoBehaviour
	{
		[SerializeField, CanBeNull, Tooltip("Pokud je model sdileny pouze s offsetovanim, pak hodit referenci z decka")]
		private MeshFilter meshFilter;
		[SerializeField, Tooltip("Offset v texture AtlasTools")]
		private Vector2 offsetUV;

		private CHandPicker handPicker;

		#region MonoBehaviour

		private void Awake()
		{
			handPicker = CInGameController.Instance.handPicker;

			if (meshFilter != null)
			{
				// The offset is scaled by 0.125 before use: (2, 3) becomes (0.25, 0.375), added to
				// every UV of the filter's own mesh instance.
				offsetUV *= 0.125f;
				var uv = meshFilter.mesh.uv;
				var count = uv.Length;

				for(var i = 0; i < count; ++i)
					uv[i]  += offsetUV;
			
				meshFilter.mesh.uv = uv;
			}
		}

		#endregion

		public void Attack()
		{
			handPicker.Attack();
		}

		public void EnableDamage()
		{
			handPicker.EnableDamage();
		}
	}
}
