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
            // Blocks are centred on whole coordinates, so the chunk spans -0.5..9.5 from the
            // transform; the sphere is centred in it and reaches its corners (5 * sqrt(3)).
            bounds.position = this.transform.position + new Vector3(4.5f, 4.5f, 4.5f);
            bounds.radius = 8.67f;

            localCullingGroup.onStateChanged = CullingEvent;

            BoundingSphere[] spheres = { bounds };
            localCullingGroup.SetBoundingSpheres(spheres);
            localCullingGroup.targetCamera = Camera.main;
        }

        /// <summary>
        /// Both solid and transparent renderers follow the same visibility.
        /// </summary>
        void CullingEvent(CullingGroupEvent pEvent)
        {
            meshRenderer.enabled = pEvent.isVisible;
            meshRendererTransparent.enabled = pEvent.isVisible;
        }

        void OnDisable()
        {
            localCullingGroup.Dispose();
        }
    }
}
