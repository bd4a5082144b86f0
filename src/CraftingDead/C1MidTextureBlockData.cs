/*
 * Builds a thin upright panel of one atlas tile, placed at a chosen depth inside its cell. The
 * constructor clamps that depth through ZPos. FaceDataNorth and FaceDataSouth then add two full 1
 * by 1 quads 0.004 apart around it, and FaceDataUp closes the top with a narrow strip. All corners
 * pass through CUtility.Rotate with pDirections before being offset by pos.
 */
using UnityEngine;

namespace CraftingDead
{
    public class C1MidTextureBlockData : CBlockDataBase
    {
        #region Fields

        private CPosition2 texPos;
        private CPosition2 spritePos;
        /// <summary>
        /// Backing field for ZPos; the shown code writes it only through the clamping setter.
        /// </summary>
        private float _zPos;

        #endregion

        #region Constructors

        /// <summary>
        /// pZPos is clamped by ZPos to [-0.5, 0.5]. The rest is copied from SBlockInfo, with
        /// transparent going to hasEmptySpaces; rebuildable is not set.
        /// </summary>
        public C1MidTextureBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, CBlockDataBase.SBlockInfo pBlockInfo, float pZPos = 0.0f)
        {
            // Setup
            texPos = pTexPos;
            spritePos = pSpritePos;
            ZPos = pZPos;
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
            hasEmptySpaces = pBlockInfo.transparent;
            containsAlpha = pBlockInfo.containsAlpha;
            range = pBlockInfo.range;
        }

        #endregion

        #region Rect Properties

        protected override Rect texRect
        {
            get
            {
                // With T = CConfigBlocks.C_TILE_SIZE, texPos (0, 5) gives the atlas rect (0, 5T,
                // T, T).
                Vector2 coordinates = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(coordinates, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        protected override Rect spriteRect
        {
            get
            {
                Vector2 coordinates = new Vector2(spritePos.x * CConfigBlocks.C_TILE_SIZE, spritePos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(coordinates, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        #endregion

        #region Property: ZPos

        private float ZPos
        {
            get { return _zPos; }
            // Clamps to the cell's half extent: 0.8 stores 0.5, -2 stores -0.5, and 0.2 stays 0.2.
            // A NaN fails both comparisons and is stored as it is.
            set
            {
                if (value > 0.5f)
                    _zPos = 0.5f;
                else if (value < -0.5f)
                    _zPos = -0.5f;
                else
                    _zPos = value;
            }
        }

        #endregion

        #region Method: TexturePosition

        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return texPos;
        }

        #endregion

        #region Method: Face Data: North

        /// <summary>
        /// The front sheet sits 0.002 on the +z side of ZPos and the back sheet 0.002 on the -z
        /// side, so the two quads never share a plane. With ZPos 0 they lie at z = 0.002 and
        /// -0.002; with ZPos 0.5 the front one reaches 0.502.
        /// </summary>
        public override void FaceDataNorth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, -0.5f, ZPos + 0.002f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, ZPos + 0.002f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, ZPos + 0.002f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, ZPos + 0.002f, ref pDirections), pGenerateColliders, containsAlpha,
                true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            // The front sheet takes Front UVs; the back sheet and the top strip take Back.
            FaceUVs(EDirection.Front, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: South

        /// <summary>
        /// Same rectangle as the north quad, with the vertex order reversed, so the two sheets face
        /// opposite ways.
        /// </summary>
        public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(-0.5f, -0.5f, ZPos - 0.002f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, ZPos - 0.002f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, ZPos - 0.002f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, ZPos - 0.002f, ref pDirections), pGenerateColliders, containsAlpha,
                true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Back, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Up

        /// <summary>
        /// A strip at y = 0.5, 1 wide in x and 0.002 deep, from ZPos - 0.001 to ZPos + 0.001. With
        /// ZPos 0 it spans z = -0.001 to 0.001.
        /// </summary>
        public override void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, 0.5f, ZPos + 0.001f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, ZPos - 0.001f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, ZPos - 0.001f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, ZPos + 0.001f, ref pDirections), pGenerateColliders, containsAlpha,
                true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Back, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion
    }
}
