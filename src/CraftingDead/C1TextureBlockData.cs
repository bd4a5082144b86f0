/*
 * Describes a full cube block that uses one atlas tile, at texPos, for every face, plus a separate
 * tile at spritePos for its sprite rectangle. Face geometry is left to CFullBlockData; this class
 * supplies the tile rects and settings copied from SBlockInfo.
 */
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// 1 side texture block data
    /// </summary>
    public sealed class C1TextureBlockData : CFullBlockData
    {
        // Atributes
        private CPosition2 texPos;                      // Texture position
        /// <summary>
        /// Read only by spriteRect; texRect and TexturePosition use texPos.
        /// </summary>
        private CPosition2 spritePos;                   // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pTexPos">Texture position</param>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C1TextureBlockData(CPosition2 pTexPos, CPosition2 pSpritePos, SBlockInfo pBlockInfo)
        {
            texPos = pTexPos;
            spritePos = pSpritePos;
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
            // The info's transparent flag becomes hasEmptySpaces.
            hasEmptySpaces = pBlockInfo.transparent;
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
                // Tile coordinates times C_TILE_SIZE: with tile size T, texPos (1, 4) yields a
                // one-tile rect at (T, 4T).
                Vector2 pos = new Vector2(texPos.x * CConfigBlocks.C_TILE_SIZE, texPos.y * CConfigBlocks.C_TILE_SIZE);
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
            // pDirection is ignored, so all six faces get the same tile.
            return texPos;
        }
    }
}
