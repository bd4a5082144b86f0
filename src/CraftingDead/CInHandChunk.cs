/*
 * Shows the block or item the player holds and animates it when it is used. SetBlock chooses
 * between a copy of a prefab and a mesh built from block face data, switches the torch light, then
 * calls UpdateMesh to rebuild the mesh facing the way the player does. The use animations tween
 * the holder out and back with LeanTween, and each return step re-enables damage and building on
 * the hand picker. The rest position saved in Awake is the base for every tween. canAnimate blocks
 * new moving animations until a return step ends.
 */
namespace CraftingDead
{
    using SolvoTix;
    using UnityEngine;

    public class CInHandChunk : CChunk
    {
        #region SERIALIZABLE FIELDS

        /// <summary>
        /// Tween time for each leg of the use animation when attacking; buildUseSpeed below is the
        /// same for building.
        /// </summary>
        [Tooltip("Rychlosti boreni s blokem v ruce")]
        [SerializeField]
        private float attackUseSpeed = 0.2f;

        [Tooltip("Rychlosti staveni s blokem v ruce")]
        [SerializeField]
        private float buildUseSpeed = 0.05f;

        [Tooltip("Povinne.")]
        [SerializeField]
        private CHandPicker handPicker;

        [Tooltip("Povinne.")]
        [SerializeField]
        private GameObject torchLightGO;

        #endregion

        #region FIELDS

        /// <summary>
        /// Cleared when a moving animation starts and set again when one of its return tweens
        /// completes, so calls to AnimateMovingObject in between are ignored.
        /// </summary>
        private bool canAnimate = true;
        private CBlockDataBase blockData;
        private GameObject blockGameObject;
        /// <summary>
        /// Rest local position captured in Awake; every tween moves relative to it and ends back on
        /// it.
        /// </summary>
        private Vector3 orig;
        private CMeshData meshData;
        /// <summary>
        /// Handles of the latest tween on each axis, kept so that a new use animation can cancel
        /// one that is still running.
        /// </summary>
        private LTDescr moveX;
        private LTDescr moveY;
        private LTDescr moveZ;

        #endregion

        #region METHODS

        private void Awake()
        {
            CAssert.AutoCheck(this, EObjectsToCheck.NotFromParent, EPublicFieldsSettings.All);

            this.CreateMeshes();
            // One buffer is reused for every rebuild; UpdateMesh clears it first.
            this.meshData = new CMeshData();

            // Captures the position set in the scene before any tween has moved the object.
            this.orig = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, this.transform.localPosition.z);
        }

        public void AnimateUsingObject(bool pIsAttacking)
        {
            // Cancels any running tween on all three axes so the next one does not fight it. The
            // return tweens are stored in the same fields, so they can be cancelled too.
            if(this.moveX != null)
            {
                this.moveX.cancel();
            }

            if(this.moveY != null)
            {
                this.moveY.cancel();
            }

            if(this.moveZ != null)
            {
                this.moveZ.cancel();
            }

            // Attacking and building differ only in tween time.
            this.AnimateUsingObject(this.gameObject, pIsAttacking ? this.attackUseSpeed : this.buildUseSpeed);
        }

        private void AnimateUsingObject(GameObject pGameObject, float pTime)
        {
            // Forced to true so a use animation always starts, even over a move that has not
            // finished.
            this.canAnimate = true;

            // Snaps back to rest first, so the z offset below works out to exactly 0.3: orig.z
            // minus the just-restored orig.z, plus 0.3.
            pGameObject.transform.localPosition = this.orig;

            this.AnimateMovingObject(pGameObject, new Vector3(0, 0, this.orig.z - pGameObject.transform.localPosition.z + 0.3f), pTime, true);
        }

        public void AnimateMovingObject(Vector3 pVec, float pTime)
        {
            this.AnimateMovingObject(this.gameObject, pVec, pTime);
        }

        private void AnimateMovingObject(GameObject pGameObject, Vector3 pVec, float pTime, bool pIsUsingAnim = false)
        {
            // An axis with a zero offset starts no tween. Each nonzero axis moves out to orig plus
            // its offset over pTime, then back to orig over pTime, and that return re-enables
            // damage and building. With offset (0,0,0.3) and time 0.2 the object moves 0.3 forward
            // over 0.2 s and returns over another 0.2 s.
            if(this.canAnimate)
            {
                if(pVec.x != 0)
                {
                    this.moveX = LeanTween.moveLocalX(pGameObject, this.orig.x + pVec.x, pTime).setOnComplete(() => this.moveX = LeanTween.moveLocalX(pGameObject, this.orig.x, pTime).setOnComplete(() =>
                    {
                        this.handPicker.EnableDamage();
                        this.handPicker.EnableBuild();
                        this.canAnimate = true;
                    }));
                }

                if(pVec.y != 0)
                {
                    this.moveY = LeanTween.moveLocalY(pGameObject, this.orig.y + pVec.y, pTime).setOnComplete(() => this.moveY = LeanTween.moveLocalY(pGameObject, this.orig.y, pTime).setOnComplete(() =>
                    {
                        this.handPicker.EnableDamage();
                        this.handPicker.EnableBuild();
                        this.canAnimate = true;
                    }));
                }

                if(pVec.z != 0)
                {
                    this.moveZ = LeanTween.moveLocalZ(pGameObject, this.orig.z + pVec.z, pTime).setOnComplete(() => this.moveZ = LeanTween.moveLocalZ(pGameObject, this.orig.z, pTime).setOnComplete(() =>
                    {
                        this.handPicker.EnableDamage();
                        this.handPicker.EnableBuild();
                        this.canAnimate = true;
                    }));
                }

                // Cleared after the tweens are started; their completion callbacks run later and
                // set it back.
                this.canAnimate = false;
            }
        }

        public void SetBlock(CBlockDataBase pData)
        {
            // Any previous prefab copy is destroyed before the new block is chosen.
            if(this.blockGameObject)
            {
                Destroy(this.blockGameObject);
            }

            var gameObjectBlockData = pData as CGameObjectBlockData;

            if(gameObjectBlockData != null)
            {
                // Non-weapon object blocks are shown as a copy of their prefab; weapon object
                // blocks clear the held block and show nothing here.
                if(gameObjectBlockData.category != EBlockCategory.Weapon)
                {
                    this.blockData = gameObjectBlockData;
                    this.blockGameObject = Instantiate(gameObjectBlockData.gameObject);
                    this.blockGameObject.layer = this.gameObject.layer;

                    // Puts the copy on the holder's layer. The loop reaches only direct children,
                    // not deeper ones.
                    foreach(Transform child in this.blockGameObject.transform)
                    {
                        child.gameObject.layer = this.gameObject.layer;
                    }

                    // Parenting with worldPositionStays false keeps the prefab's local values. The
                    // copy is then placed one unit up, matching the position used for mesh-built
                    // blocks.
                    this.blockGameObject.transform.SetParent(this.transform, false);
                    this.blockGameObject.transform.localPosition = new Vector3(0, 1, 0);

                    var gameObjectComponent = this.blockGameObject.GetComponent<CGameObjectComponent>();

                    // Shifts every UV by the block's UV offset and writes the array back so the
                    // mesh uses it: (0.1, 0.2) plus an offset of (0.25, 0) gives (0.35, 0.2).
                    var uvs = gameObjectComponent.mesh.uv;
                    var offset = gameObjectBlockData.UVOffset;

                    for(int i = 0, l = uvs.Length; i < l; ++i)
                    {
                        uvs[i] += offset;
                    }

                    gameObjectComponent.mesh.uv = uvs;
                }
                else
                {
                    this.blockData = null;
                    this.blockGameObject = null;
                }
            }
            else
            {
                // Any other block data gets no object; its mesh is built from face data in
                // UpdateMesh.
                this.blockData = pData;
                this.blockGameObject = null;
            }

            if(pData != null)
            {
                // The light is on only while a torch is held.
                this.torchLightGO.SetActive(pData.type == EBlockType.Torch);
            }
            else
            {
                // A null block leaves nothing held and turns the light off.
                this.blockData = null;
                this.blockGameObject = null;
                this.torchLightGO.SetActive(false);
            }

            this.UpdateMesh();
        }

        public void RemoveBlock()
        {
            // With a prefab copy present, only the object is destroyed and blockData is kept.
            // Otherwise the data is cleared, so the rebuilt mesh is empty.
            if(this.blockGameObject)
            {
                Destroy(this.blockGameObject);
            }
            else
            {
                this.blockData = null;
            }

            this.UpdateMesh();
        }

        public override void UpdateMesh()
        {
            // Cleared first so that faces from the previous block do not remain.
            this.meshData.Clear();

            if(this.blockData != null)
            {
                var playerManager = CSingleton<CInGameController>.Instance.playerManager;

                if(!(this.blockData is CGameObjectBlockData))
                {
                    // The faces follow the player manager's current front side and rotations.
                    var dirInfo = new SDirectionInfo(playerManager.frontSide, playerManager.rotationX, playerManager.rotationZ);
                    var pos = new Vector3(0, 1, 0);

                    // All six sides are emitted each time, since nothing lies next to the held
                    // block to hide one.
                    this.blockData.FaceDataUp(pos, this.meshData, ref dirInfo, false, -1);
                    this.blockData.FaceDataDown(pos, this.meshData, ref dirInfo, false, -1);
                    this.blockData.FaceDataNorth(pos, this.meshData, ref dirInfo, false, -1);
                    this.blockData.FaceDataSouth(pos, this.meshData, ref dirInfo, false, -1);
                    this.blockData.FaceDataEast(pos, this.meshData, ref dirInfo, false, -1);
                    this.blockData.FaceDataWest(pos, this.meshData, ref dirInfo, false, -1);

                    // Blocks with empty spaces also get the four diagonal faces.
                    if(this.blockData.hasEmptySpaces)
                    {
                        this.blockData.FaceDataLeftBackDiagonal(pos, this.meshData, ref dirInfo, false, -1);
                        this.blockData.FaceDataLeftFrontDiagonal(pos, this.meshData, ref dirInfo, false, -1);
                        this.blockData.FaceDataRightBackDiagonal(pos, this.meshData, ref dirInfo, false, -1);
                        this.blockData.FaceDataRightFrontDiagonal(pos, this.meshData, ref dirInfo, false, -1);
                    }
                }
                else
                {
                    // Prefab copies are not meshed; only their yaw is set, from the player's front
                    // side, or fixed at 90 degrees for weapons.
                    if(this.blockData.category != EBlockCategory.Weapon)
                    {
                        this.blockGameObject.transform.localEulerAngles = new Vector3(this.blockGameObject.transform.localEulerAngles.x, CConfigBlocks.GetAngleFromDirection(playerManager.frontSide));
                    }
                    else
                    {
                        this.blockGameObject.transform.localEulerAngles = new Vector3(this.blockGameObject.transform.localEulerAngles.x, 90);
                    }
                }
            }

            // Applied even when the buffer is empty, which clears the shown mesh.
            this.SetMesh(this.meshData, false);
        }

        #endregion
    }
}
