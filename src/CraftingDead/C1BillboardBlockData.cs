/*
 * Describes a block drawn as one flat, unrotated square standing upright through the centre of its
 * cell, textured from a single atlas tile. It overrides the base's tile lookups (texRect,
 * spriteRect, TexturePosition) and FaceDataSouth, which is the only face this type emits.
 */
using UnityEngine;

namespace CraftingDead
{
    public sealed class C1BillboardBlockData : CBlockDataBase
    {
        #region Fields

        private CPosition2 spritePos;
        private CPosition2 texPos;

        #endregion

        #region Constructors

        /// <summary>
        /// Only range, maxHealth and category are set here (defaults 3, 0 and CraftItem). The
        /// collider and transparency flags, including the containsAlpha read below, keep whatever
        /// the base gives them.
        /// </summary>
        public C1BillboardBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, short pMaxHealth = 0, float pRange = 3f, EBlockCategory pCategory = EBlockCategory.CraftItem)
        {
            // Setup
            texPos = pTexPos;
            spritePos = pSpritePos;
            range = pRange;
            maxHealth = pMaxHealth;
            category = pCategory;
        }

        #endregion

        #region Rect Properties

        protected override Rect texRect
        {
            get
            {
                // Tile indices scale to atlas coordinates: with T = CConfigBlocks.C_TILE_SIZE,
                // texPos (2, 3) gives a rect at (2T, 3T) of size T by T.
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

        protected override CPosition2 TexturePosition(EDirection pDirection)
        {
            return texPos;
        }

        #endregion

        #region Method: Face Data: South

        /// <summary>
        /// The corners use two-component offsets, so z stays at the cell centre and the square
        /// spans x and y. pDirections is not applied, so placement rotation never turns it, and
        /// false is passed for colliders whatever pGenerateColliders says.
        /// </summary>
        public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
            // Create face
            pMeshData.AddFace(pos + new Vector3(-0.5f, -0.5f), pos + new Vector3(-0.5f, 0.5f), pos + new Vector3(0.5f, 0.5f), pos + new Vector3(0.5f, -0.5f), false, containsAlpha, true);

            // Create UVs
            Vector2 uv0, uv1, uv2, uv3;
            // Front is named, but TexturePosition returns texPos for any direction.
            FaceUVs(EDirection.Front, out uv0, out uv1, out uv2, out uv3);
            pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
        }

        #endregion
    }
}
