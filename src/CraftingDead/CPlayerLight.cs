/*
 * Lights chunks near the player by shifting each chunk's material offset according to its distance
 * from this object, and restores the day-cycle offset when a chunk leaves the trigger or the
 * component is disabled. Only chunks seen in OnTriggerEnter are tracked, so OnDisable can reset
 * them.
 */
using System.Collections.Generic;
using UnityEngine;
using SolvoTix;

namespace CraftingDead {
	public class CPlayerLight : CMonoBehaviour
	{
		private CDayController dayController = null;
		private HashSet<Collider> colliders;

		private void Awake() {
			dayController = CInGameController.Instance.dayController;
			colliders = new HashSet<Collider>();
			// The trigger radius is forced to 10 at start, whatever the sphere collider's radius
			// was set to.
			GetComponent<SphereCollider>().radius = 10;
		}

        Vector2 uv = CVector2.zero;
		private void OnTriggerEnter(Collider other)
		{
			var chunk = other.GetComponent<CChunk>();
			if (chunk) {
                // Brightness falls off linearly over 15 units: a chunk centre 6 units away gets 1
                // - 6/15 = 0.6, and one 15 units away gets 0. The uv field is reused, so only its
                // x changes.
                uv.x = 1f - CVector3.Distance3D(transform.position, chunk.center) / 15f;
				chunk.SetMaterialOffset(uv);
				colliders.Add(other);
			}
		}
		private void OnTriggerStay(Collider other)
		{
			var chunk = other.GetComponent<CChunk>();
			if (chunk) {
                // Recomputed on every stay event, so the lighting follows the player as they move.
                uv.x = 1f - CVector3.Distance3D(transform.position, chunk.center) / 15f;
				chunk.SetMaterialOffset(uv);
			}
		}
		private void OnTriggerExit(Collider other)
		{
			var chunk = other.GetComponent<CChunk>();
			if (chunk) {
				chunk.SetMaterialOffset(dayController.GetCurrentLightMapOffset());
				colliders.Remove(other);
			}
		}

		/// <summary>
		/// Turning the light off puts every remembered chunk back on the current day offset, so no
		/// chunk stays lit. Only colliders passing the IsNotNull check are touched.
		/// </summary>
		private void OnDisable() {
            var currentLightMapOffset = dayController.GetCurrentLightMapOffset();
			foreach(var collider in colliders) {
				if (collider.IsNotNull())
					collider.GetComponent<CChunk>().SetMaterialOffset(currentLightMapOffset);
			}
			colliders.Clear();
		}
	}
}
