using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    [System.Obsolete("Je to pomale, pouzivat CCameraCulling")]
    public class CChunkCulling : CMonoBehaviour
    {        
        CullingGroup localCullingGroup;

        [SerializeField]
        MeshRenderer meshRenderer;

        [SerializeField]
        MeshRenderer meshRendererTransparent;
        
        void OnEnable()
        {
            localCullingGroup = new CullingGroup();

            BoundingSphere bounds;
            // The sphere centres on a block offset 5,5,5 from the transform with radius 5, so it
            // assumes a chunk ten units across starting at the transform.
            bounds.position = this.transform.position + new Vector3(5, 5, 5);
            bounds.radius = 5;

            localCullingGroup.onStateChanged = CullingEvent;

            BoundingSphere[] spheres = { bounds };
            localCullingGroup.SetBoundingSpheres(spheres);
            localCullingGroup.targetCamera = Camera.main;
        }

        /// <summary>
        /// Both solid and transparent renderers follow the same visibility.
        /// </summary>
        void CullingEvent(CullingGroupEvent sphere)
        {
            meshRenderer.enabled = sphere.isVisible;
            meshRendererTransparent.enabled = sphere.isVisible;
        }

        void OnDisable()
        {
            localCullingGroup.Dispose();
        }
    }
}
