/*
 * Builds a block from two upright planes that cross diagonally through the cell centre, each drawn
 * from both sides, with one atlas tile on every face. The constructor copies the block settings
 * from SBlockInfo. Each of the four diagonal overrides adds one full-height quad from
 * world-aligned offsets. pDirections is never applied, so placement rotation leaves the planes as
 * they are.
 */
using UnityEngine;

namespace CraftingDead
{
    public sealed class C1DiagonalTexturesBlockData : CBlockDataBase
    {
        #region Fields

        private CPosition2 tex;
        private CPosition2 spritePos;

        #endregion

        #region Constructors

        /// <summary>
        /// Copies SBlockInfo field by field, with info.transparent going into hasEmptySpaces.
        /// Unlike the other block types in this document, rebuildable is also taken from the info.
        /// </summary>
        public C1DiagonalTexturesBlockData(CPosition2 pTex, CPosition2 pSpritePos, CBlockDataBase.SBlockInfo pBlockInfo)
        {
            // Setup
            tex = pTex;
            spritePos = pSpritePos;
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
            hasEmptySpaces = pBlockInfo.transparent;
            containsAlpha = pBlockInfo.containsAlpha;
            rebuildable = pBlockInfo.rebuildable;
            range = pBlockInfo.range;
        }

        #endregion

        #region Rect Properties

        protected override Rect texRect
        {
            get
            {
                // With T = CConfigBlocks.C_TILE_SIZE, tex (1, 0) maps to the atlas rect (T, 0, T,
                // T); spriteRect scales spritePos the same way.
                Vector2 coordinates = new Vector2(tex.x * CConfigBlocks.C_TILE_SIZE, tex.y * CConfigBlocks.C_TILE_SIZE);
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
        /// The direction is ignored, so every face of this block shares tex whatever direction is
        /// asked for.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return tex;
        }

        #endregion

        #region Method: Face Data: Left Diagonals

        /// <summary>
        /// Runs from the edge at x = 0.5, z = -0.5 to the edge at x = -0.5, z = 0.5. It lies in the
        /// plane x + z = 0 and spans the full height from y = -0.5 to 0.5.
        /// </summary>
        public override void FaceDataLeftFrontDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + new Vector3(0.5f, -0.5f, -0.5f), pos + new Vector3(0.5f, 0.5f, -0.5f), pos + new Vector3(-0.5f, 0.5f, 0.5f), pos + new Vector3(-0.5f, -0.5f, 0.5f), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            // Right is named for the UVs of all four diagonals. Since the tile is the same for any
            // direction, only FaceUVs itself sees the name.
            FaceUVs(EDirection.Right, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Left Diagonals

        /// <summary>
        /// Same four corners as the left front face, in reverse order. The reversed winding makes
        /// this quad face the other way, so the plane x + z = 0 shows from both sides.
        /// </summary>
        public override void FaceDataLeftBackDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + new Vector3(-0.5f, -0.5f, 0.5f), pos + new Vector3(-0.5f, 0.5f, 0.5f), pos + new Vector3(0.5f, 0.5f, -0.5f), pos + new Vector3(0.5f, -0.5f, -0.5f), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Right, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Right Diagonals

        /// <summary>
        /// The second plane runs from x = 0.5, z = 0.5 to x = -0.5, z = -0.5, i.e. x = z. It
        /// crosses the first plane along the block's vertical axis.
        /// </summary>
        public override void FaceDataRightFrontDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + new Vector3(0.5f, -0.5f, 0.5f), pos + new Vector3(0.5f, 0.5f, 0.5f), pos + new Vector3(-0.5f, 0.5f, -0.5f), pos + new Vector3(-0.5f, -0.5f, -0.5f), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Right, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Right Diagonals

        /// <summary>
        /// Reverse-ordered copy of the right front quad, giving the other side of the plane x = z.
        /// </summary>
        public override void FaceDataRightBackDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + new Vector3(-0.5f, -0.5f, -0.5f), pos + new Vector3(-0.5f, 0.5f, -0.5f), pos + new Vector3(0.5f, 0.5f, 0.5f), pos + new Vector3(0.5f, -0.5f, 0.5f), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Right, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion
    }
}
