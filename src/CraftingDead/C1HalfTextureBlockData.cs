/*
 * Builds a half-height block that fills the lower half of its cell, from y = -0.5 to 0, with one
 * atlas tile. Each face override rotates its corner offsets through CUtility.Rotate with the
 * placement's pDirections, adds them to pos, then asks the base for UVs. The top uses
 * pDirections.textureDirection, the bottom a fixed Down, and the four sides FaceHalfVerticalUVs
 * with the stored bottomUV flag.
 */
using UnityEngine;

namespace CraftingDead
{
    public sealed class C1HalfTextureBlockData : CBlockDataBase
    {
        #region Fields

        private CPosition2 texPos;
        private CPosition2 spritePos;
        private bool bottomUV;

        #endregion

        #region Constructors

        /// <summary>
        /// bottomUV defaults to true and is read only by the four side faces, which pass it
        /// straight to FaceHalfVerticalUVs. transparent from the info goes into hasEmptySpaces;
        /// rebuildable is not set here.
        /// </summary>
        public C1HalfTextureBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, CBlockDataBase.SBlockInfo pBlockInfo, bool pBottomUV = true)
        {
            // Setup
            texPos = pTexPos;
            spritePos = pSpritePos;
            bottomUV = pBottomUV;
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
                // With T = CConfigBlocks.C_TILE_SIZE, texPos (4, 2) yields the rect (4T, 2T, T,
                // T); spriteRect applies the same scaling to spritePos.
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

        #region Method: TexturePosition

        /// <summary>
        /// Every direction maps to texPos. The direction handed to FaceUVs or FaceHalfVerticalUVs
        /// therefore cannot change which tile this returns.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return texPos;
        }

        #endregion

        #region Method: Face Data: Up

        /// <summary>
        /// The top sits at y = 0, the block's half height, not at 0.5. Its corners cover the full 1
        /// by 1 footprint, so it meets the upper edges of the side quads.
        /// </summary>
        public override void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, 0, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            // The top follows the placement's texture direction, while the bottom below always
            // uses Down.
            FaceUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Down

        /// <summary>
        /// The bottom stays on the cell floor at y = -0.5 and is rotated like the other faces, so
        /// it turns with the block.
        /// </summary>
        public override void FaceDataDown(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Down, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: North

        /// <summary>
        /// Side quad at z = 0.5 from y = -0.5 up to y = 0. For example, corners (0.5, -0.5) and
        /// (0.5, 0) give a height of 0.5, half a full block side.
        /// </summary>
        public override void FaceDataNorth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            // Each side quad is half as tall as a full side, and all four take their UVs from
            // FaceHalfVerticalUVs with bottomUV rather than from FaceUVs.
            FaceHalfVerticalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, bottomUV);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: East

        /// <summary>
        /// East side at x = 0.5, running from z = -0.5 to 0.5 at half height. Its corners keep the
        /// same bottom, top, top, bottom order as the other sides.
        /// </summary>
        public override void FaceDataEast(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceHalfVerticalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, bottomUV);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: South

        /// <summary>
        /// South side at z = -0.5, opposite the north quad at z = 0.5.
        /// </summary>
        public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceHalfVerticalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, bottomUV);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: West

        /// <summary>
        /// West side at x = -0.5, mirroring the east quad.
        /// </summary>
        public override void FaceDataWest(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceHalfVerticalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, bottomUV);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion
    }
}
