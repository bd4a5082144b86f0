/*
 * Describes a stair-shaped block. Every face is cut from one atlas tile at texPos, and a separate
 * tile at spritePos gives its sprite rectangle. In the block's local cube from -0.5 to 0.5, the
 * solid is a full-footprint lower half (y -0.5 to 0) plus an upper half that covers only z 0 to
 * 0.5, so the step rises toward +z. Each FaceData method adds the visible quads of one side: every
 * corner goes through CUtility.Rotate with pDirections, is offset by pos, and is followed by UVs
 * from the base helpers. The collider methods replace the steps with one ramp.
 */
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Stairs texture block data
    /// </summary>
    public sealed class C1StairTextureBlockData : CBlockDataBase
    {
        // Atributes
        private CPosition2 texPos;                      // Texture position
        /// <summary>
        /// Only spriteRect reads this field; texRect and TexturePosition read texPos.
        /// </summary>
        private CPosition2 spritePos;                   // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pTexPos">Texture position</param>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C1StairTextureBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, SBlockInfo pBlockInfo)
        {
            // Only the two tile positions belong to this class; everything after them is copied
            // from pBlockInfo into base-class fields.
            texPos = pTexPos;
            spritePos = pSpritePos;
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
            // The info's transparent flag is stored under the name hasEmptySpaces.
            hasEmptySpaces = pBlockInfo.transparent;
            // containsAlpha is later passed to every AddFace and AddUVs call this class makes.
            containsAlpha = pBlockInfo.containsAlpha;
            range = pBlockInfo.range;
        }

        /// <summary>
        /// Texture rect
        /// </summary>
        protected override Rect texRect
        {
            get
            {
                // Converts tile coordinates to atlas units: with tile size T, texPos (3, 2) gives
                // a corner at (3T, 2T).
                Vector2 pos = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);
                // The rect is always exactly one tile square, T by T.
                return new Rect(pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        /// Sprite rect
        /// </summary>
        protected override Rect spriteRect
        {
            get
            {
                // Same conversion as texRect but from spritePos, so the sprite tile can differ
                // from the face tile.
                Vector2 pos = new Vector2(spritePos.x * CConfigBlocks.C_TILE_SIZE, spritePos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        ///  Texture position
        /// </summary>
        /// <param name="pDirection"> Direction</param>
        /// <returns>Texture position</returns>
        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            // pDirection is ignored, so any caller asking for a per-side tile gets texPos for all
            // six sides.
            return texPos;
        }

        /// <summary>
        /// Face data up
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Up side
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections), pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections), pos + CUtility.Rotate(0.5f, 0.5f, 0f, ref pDirections), pos + CUtility.Rotate(-0.5f, 0.5f, 0f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            // Up side down
            Vector2 uv0, uv1, uv2, uv3;
            // The quad just added is the upper tread at y 0.5, spanning the full width but only z
            // 0 to 0.5. Its UVs come from the half-tile helper with EDirection.Down and false, not
            // with the stair's texture direction.
            FaceHalfHorizontalUVs(EDirection.Down, out uv0, out uv1, out uv2, out uv3, false);
            // UVs are added right after the quad they belong to. Light enters only here, since
            // AddFace takes no light value.
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);

            // Front
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0.5f, 0f, ref pDirections), pos + CUtility.Rotate(0.5f, 0.5f, 0f, ref pDirections), pos + CUtility.Rotate(0.5f, 0f, 0f, ref pDirections), pos + CUtility.Rotate(-0.5f, 0f, 0f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            // Front
            FaceHalfHorizontalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, true);
            // The preceding quad is the riser at z 0, rising from y 0 to 0.5 across the full
            // width. It passes true to the half-tile helper, while both treads pass false.
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);

            // Back side
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0f, 0f, ref pDirections), pos + CUtility.Rotate(0.5f, 0f, 0f, ref pDirections), pos + CUtility.Rotate(0.5f, 0f, -0.5f, ref pDirections), pos + CUtility.Rotate(-0.5f, 0f, -0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            // Back side
            FaceHalfHorizontalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, false);
            // The quad before this lies flat at y 0 over z -0.5 to 0, forming the top of the lower
            // step and completing the stepped upper surface.
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face Data down
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataDown(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // The bottom is a full 1 by 1 quad at y -0.5, because the lower half of the stair
            // covers the whole footprint.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            Vector2 uv0, uv1, uv2, uv3;
            // The bottom is uncut, so it takes the full-tile FaceUVs rather than a half or quarter
            // helper.
            FaceUVs(EDirection.Down, out uv0, out uv1 ,out uv2 ,out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face data north
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataNorth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // The north face at z -0.5 only rises to y 0, because the upper step starts at z 0 and
            // never reaches this side.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            Vector2 uv0, uv1, uv2, uv3;
            // This face is half as tall as the block, so its UVs come from the vertical-half
            // helper.
            FaceHalfVerticalUVs(pDirections.textureDirection, out uv0, out uv1 ,out uv2 ,out uv3, true);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face data east
        /// </summary>
        /// <param name="pos">pPosition</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataEast(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // The east side's L-shaped profile is built from two quads; this first one is the
            // full-height part over z 0 to 0.5.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, -0.5f, 0f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            Vector2 uv0, uv1, uv2, uv3;
            // A half-width quad, so the half-horizontal helper supplies its UVs with the flag
            // true.
            FaceHalfHorizontalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, true);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);

            // The second quad is the block under the lower tread, y -0.5 to 0 and z -0.5 to 0, a
            // quarter of the side.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0f, 0f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            // The quarter-sized quad takes the quarter UV helper; the west side passes the same
            // false, true flags.
            FaceQuarterUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, false, true);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face data south
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // The south face at z 0.5 is the only side that is both full height and full width,
            // since both halves of the stair reach it.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            Vector2 uv0, uv1, uv2, uv3;
            // Being uncut, it takes the full-tile FaceUVs with the stair's texture direction.
            FaceUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face data west
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataWest(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // The west side mirrors the east at x -0.5, starting with the full-height part over z
            // 0 to 0.5.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0.5f, 0f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            Vector2 uv0, uv1, uv2, uv3;
            // The flag here is false, where the east counterpart passes true.
            FaceHalfHorizontalUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, false);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);

            // Then the lower quarter under the lower tread, y -0.5 to 0 and z -0.5 to 0.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0f, 0f, ref pDirections),
                pGenerateColliders,
                containsAlpha, true);
            FaceQuarterUVs(pDirections.textureDirection, out uv0, out uv1, out uv2, out uv3, false, true);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        /// <summary>
        /// Face data up collider
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataUpCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
            // The up collider is one slanted quad from the north bottom edge (y -0.5 at z -0.5) to
            // the south top edge (y 0.5 at z 0.5). It rises 1 over a run of 1, a 45° ramp, instead
            // of the two treads and the riser. Collider faces pass false as the last AddFace
            // argument, where render faces pass true.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, false);
        }

        /// <summary>
        /// Face data down collider
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataDownCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
            // Same bottom quad as FaceDataDown, with no UVs added.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, false);
        }

        /// <summary>
        /// Face data south collider
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataSouthCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
            // Same quad as the visible south face, which is the high end of the ramp.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, false);
        }


        /// <summary>
        /// Face data east collider
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataEastCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
            // Uses the three-point AddFace: a triangle at x 0.5 with corners at the bottom south,
            // bottom north and top south edges, closing the side under the slanted up collider.
            pMeshData.AddFace(
                pos + CUtility.Rotate(0.5f, -0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(0.5f, 0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, false);
        }

        /// <summary>
        /// Face data west
        /// </summary>
        /// <param name="pos">Position</param>
        /// <param name="pMeshData">Mesh data</param>
        /// <param name="pDirections">Directions</param>
        /// <param name="pGenerateColliders">Generate colliders</param>
        public override void FaceDataWestCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
            // West counterpart of the east triangle at x -0.5, with its corners listed in a
            // different order.
            pMeshData.AddFace(
                pos + CUtility.Rotate(-0.5f, 0.5f, 0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, -0.5f, ref pDirections),
                pos + CUtility.Rotate(-0.5f, -0.5f, 0.5f, ref pDirections),
                pGenerateColliders,
                containsAlpha, false);
        }
    }
}
