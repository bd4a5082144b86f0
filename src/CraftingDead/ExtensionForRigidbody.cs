/*
 * Rigidbody helpers. One overload of SweepTest discards the hit, and a raycast ignores the body's
 * own colliders while still stopping at anything else in its path.
 */
using UnityEngine;

namespace CraftingDead
{
    public static class ExtensionForRigidbody
    {
        public static bool SweepTest( this Rigidbody body, Vector3 direction, float maxDistance = float.PositiveInfinity, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal )
        {
            RaycastHit hit;
            return body.SweepTest( direction, out hit, maxDistance, queryTriggerInteraction );
        }

        /// <summary>
        /// Repeats the raycast past every hit on this body, moving the origin forward and shrinking
        /// the remaining distance each time. It returns true at the first hit on any other
        /// collider, including colliders with no Rigidbody, and false when nothing else lies ahead.
        /// </summary>
        public static bool Raycast( this Rigidbody body, Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = Physics.AllLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal, float step = 0.01f )
        {
            RaycastHit hit;
            while( Physics.Raycast( origin, direction, out hit, maxDistance, layerMask, queryTriggerInteraction ) )
            {
                if( hit.rigidbody == body )
                {
                    // Restarting exactly at a hit point would strike the same surface again at
                    // distance 0. A hit closer than step is therefore skipped by moving step along
                    // the ray; with the default step, 0.01 is taken off the distance.
                    if( hit.distance < step )
                    {
                        origin += direction.normalized * step;
                        maxDistance -= step;
                    }
                    else
                    {
                        origin = hit.point;
                        maxDistance -= hit.distance;
                    }
                }
                else
                {
                    return true;
                }
            }

            return false;
        }
    }
}
