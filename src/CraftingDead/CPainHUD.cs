/*
 * Hands the player camera's transform, assigned in the inspector, to the CPainHudBase logic
 * through the GetCameraTransform override.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CPainHUD : CPainHudBase
    {
        #region Serialized Fields

        [SerializeField]
        [Tooltip("Reference na kameru hrace")]
        private Transform cameraTransform;

        #endregion Serialized Fields

        #region Unity Callback Methods

        private void Awake()
        {
            // Runs the base class setup before checking assigned fields.
            base.Awake();
            CAssert.AutoCheck(this);
        }

        #endregion Unity Callback Methods

        protected override Transform GetCameraTransform()
        {
            return this.cameraTransform;
        }
    }
}
