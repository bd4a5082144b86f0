/*
 * Renders a given object once into a small offscreen texture, using this object's camera placed
 * directly above it and aimed down at it. Awake creates the texture and binds it as the camera
 * target, so each PreLoadObject call draws off screen. OnDestroy releases the texture.
 */
namespace SolvoTix
{
    using UnityEngine;
    [RequireComponent(typeof(Camera))]
    public class CAssetGPULoader : MonoBehaviour {
        RenderTexture renderTexture;

        private Camera _activeCamera;

        private Camera activeCamera {
            get {
                if ( _activeCamera == null ) {
                    _activeCamera = GetComponent<Camera>();
                }
                return _activeCamera;
            }
        }

        void Awake () {
            // The texture is 64 by 64 pixels with a 24-bit depth buffer, so depth testing works in
            // the offscreen render.
            renderTexture = new RenderTexture(64, 64, 24);
            renderTexture.Create();
            activeCamera.targetTexture = renderTexture;
        }

        public void PreLoadObject(GameObject pObj) {
            SnapshotObject(pObj);
        }

        void SnapshotObject(GameObject pObj) {

            // An inactive object is switched on so it gets drawn, and it stays on afterwards.
            if(!pObj.activeSelf) {
                pObj.SetActive ( true );
            }

            Vector3 cameraPosition = pObj.transform.position;
            cameraPosition += new Vector3 ( 0, 40, 0 );
            activeCamera.transform.position = cameraPosition; // snap the camera above the object

            activeCamera.transform.LookAt(pObj.transform.position);
            activeCamera.Render();

            RenderTexture.active = renderTexture;

            // The camera stays on its texture, so later renders do not go to the screen.
            activeCamera.targetTexture = renderTexture;
            RenderTexture.active = null;
        }

        void OnDestroy () {
            Destroy ( renderTexture );
        }
    }
}
