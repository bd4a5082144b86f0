/*
 * Builds a wedge whose top is a ramp rising from the bottom edge at z = -0.5 to the top edge at z
 * = 0.5, textured from one atlas tile. The constructor copies block settings from SBlockInfo. The
 * face overrides add the sloped top, the flat bottom, one full wall at z = 0.5 and two triangular
 * ends, each corner rotated by CUtility.Rotate with pDirections before pos is added. The triangles
 * use the three-vertex AddFace and AddUVs with FaceTriangleUVs; the quads use the four-vertex
 * forms.
 */
using UnityEngine;

namespace CraftingDead
{
    // A block with a slanted edge

    public sealed class C1ObliqueTextureBlockData : CBlockDataBase
    {
        #region Fields

        private CPosition2 texPos;
        private CPosition2 spritePos;

        #endregion

        #region Constructors

        /// <summary>
        /// transparent from the info goes to hasEmptySpaces; rebuildable is left to the base.
        /// </summary>
        public C1ObliqueTextureBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, CBlockDataBase.SBlockInfo pBlockInfo)
        {
            // Setup
            texPos = pTexPos;
            spritePos = pSpritePos;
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
                // With T = CConfigBlocks.C_TILE_SIZE, texPos (3, 1) maps to the rect (3T, T, T,
                // T).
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
        /// All faces, sloped or not, share texPos whatever direction is asked for.
        /// </summary>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return texPos;
        }

        #endregion

        #region Method: Face Data: Up

        /// <summary>
        /// The slope has corners at (±0.5, 0.5, 0.5) and (±0.5, -0.5, -0.5). It rises 1 over 1 at
        /// 45 degrees, is about 1.414 long by 1 wide, and takes its UVs from the fixed Up
        /// direction.
        /// </summary>
        public override void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(EDirection.Up, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: Down

        /// <summary>
        /// Full floor at y = -0.5 with fixed Down UVs.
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

        #region Method: Face Data: East

        /// <summary>
        /// Triangle on the x = 0.5 side, with two bottom corners at z = 0.5 and -0.5 and the top
        /// corner at z = 0.5. This matches the slope's cross-section there.
        /// </summary>
        public override void FaceDataEast(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2;
            // The three flags handed to FaceTriangleUVs differ from the West face's: false, true,
            // false here against true, true, true. The two triangles list their corners in
            // mirrored order, so keep vertex order and flags in step when editing either.
            FaceTriangleUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, false, true, false);
            pMeshData.AddUVs(uv0, uv1, uv2, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: South

        /// <summary>
        /// The one full-height wall, at z = 0.5 where the slope reaches the top. At z = -0.5 the
        /// slope meets the floor edge, and this type adds no wall there.
        /// </summary>
        public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            FaceUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion

        #region Method: Face Data: West

        /// <summary>
        /// Triangle on the x = -0.5 side, with the same three (y, z) corner positions as the east
        /// triangle, listed top corner first.
        /// </summary>
        public override void FaceDataWest(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections), pGenerateColliders, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2;
            FaceTriangleUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, true, true, true);
            pMeshData.AddUVs(uv0, uv1, uv2, containsAlpha, light);
        }

        #endregion
    }
}
