/*
 * Extension checks on a RaycastHit: whether it struck a solid collider or a trigger, and whether
 * the struck object carries a CPlayerManager or a CChunk. The last two read hit.transform, so they
 * need a hit that actually struck something.
 */
using UnityEngine;

namespace CraftingDead
{
    public static class ExtensionForRaycastHit
    {
        public static bool IsColliderHit( this RaycastHit hit )
        {
            return hit.collider.IsNotNull() && !hit.collider.isTrigger;
        }

        public static bool IsTriggerHit(this RaycastHit hit )
        {
            return hit.collider.IsNotNull() && hit.collider.isTrigger;
        }

        public static bool IsPlayer( this RaycastHit pHit )
        {
            return pHit.transform.gameObject.GetComponent<CPlayerManager>() != null;
        }

        public static bool IsBlock( this RaycastHit pHit )
        {
            return pHit.transform.gameObject.GetComponent<CChunk>() != null;
        }
    }
}
