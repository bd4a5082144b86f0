using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// 2 side texture block data
    /// </summary>
    public sealed class C2TexturesBlockData : CFullBlockData
    {
        // Atributes
        private CPosition2 frontTex;                    // Front texture position
        /// <summary>
        /// This tile is used on every face except Front.
        /// </summary>
        private CPosition2 otherTex;                    // Other texture position
        private CPosition2 spritePos;                   // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pFrontTex">Position of front texture</param>
        /// <param name="pOtherTex">Position of other texture</param>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C2TexturesBlockData(CPosition2 pFrontTex, CPosition2 pOtherTex, CPosition2 pSpritePos, SBlockInfo pBlockInfo)
        {
            // Only Front gets its own tile, so a block with a distinct face needs Front to be
            // resolved correctly before TexturePosition is called.
            frontTex = pFrontTex;
            otherTex = pOtherTex;
            spritePos = pSpritePos;
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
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
                // The preview rect shows the front tile, not the other tile.
                Vector2 pos = new Vector2(frontTex.x * CConfigBlocks.C_TILE_SIZE, frontTex.y * CConfigBlocks.C_TILE_SIZE);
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
            // Any direction other than Front, including Up and Down, falls through to otherTex.
            if(pDirection == EDirection.Front)
            {
                return frontTex;
            }
            return otherTex;
        }
    }
}
