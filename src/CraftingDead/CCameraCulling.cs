/*
 * Tracks chunk bounding spheres in a Unity CullingGroup aimed at the Camera on the same game
 * object, and lets the group run only on alternate frames. AddChunk and RemoveChunk change the
 * chunk list and rebuild the whole sphere array each time. Both calls are ignored while the
 * component is disabled, because OnDisable disposes the group.
 */
using SolvoTix;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace CraftingDead
{
    public class CCameraCulling : CMonoBehaviour
    {
        private CullingGroup localCullingGroup;
        private List<CChunk> chunks;
        private BoundingSphere[] spheres;
        
        void OnEnable()
        {
            // The list is recreated on every enable, so any chunks registered before a disable are
            // forgotten and must be added again.
            chunks = new List<CChunk>();
            localCullingGroup = new CullingGroup
            {
                enabled = false,
                onStateChanged = CullingEvent,
                targetCamera = gameObject.GetComponent<Camera>()
            };
            StartCoroutine(CullingCoroutine());
        }

        /// <summary>
        /// Switches the group on for one frame and off for the next, so visibility is evaluated at
        /// most every other frame; the loop never exits by itself.
        /// </summary>
        IEnumerator CullingCoroutine()
        {
            while (true)
            {
                localCullingGroup.enabled = true;
                yield return null;

                localCullingGroup.enabled = false;
                yield return null;
            }
        }
        
        public void AddChunk(CChunk chunk)
        {
            // Calls made while disabled are dropped and never replayed, so such a chunk stays out
            // of the sphere list.
            if (!enabled)
            {
                return;
            }

            chunks.Add(chunk);
            UpdateCullingGroup();
        }

        public void RemoveChunk(CChunk chunk)
        {
            if (!enabled)
            {
                return;
            }

            chunks.Remove(chunk);
            UpdateCullingGroup();
        }

        void UpdateCullingGroup()
        {
            int count = chunks.Count;

            // The sphere array is rebuilt on every add or remove, and is sized to the current
            // number of chunks; each sphere encloses its chunk.
            spheres = new BoundingSphere[count];
            for (int i = 0; i < count; i++)
            {
                spheres[i].position = chunks[i].center;
                // This is the same radius CChunkCulling uses for a sphere enclosing a whole chunk.
                spheres[i].radius = 8.67f;
            }
            localCullingGroup.SetBoundingSpheres(spheres);
            // Only the first count spheres are tested, so with zero chunks the group tests
            // nothing.
            localCullingGroup.SetBoundingSphereCount(count);
        }

        void CullingEvent(CullingGroupEvent pEvent)
        {
        }

        void OnDisable()
        {
            localCullingGroup.Dispose();
        }
    }
}
