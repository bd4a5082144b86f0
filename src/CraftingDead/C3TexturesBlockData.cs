using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// 3 side texture block data
    /// </summary>
    public sealed class C3TexturesBlockData : CFullBlockData
    {
        // Atributes
        private CPosition2 upTex;                      // Up texture position
        /// <summary>
        /// This tile is shared by every direction other than Up and Down.
        /// </summary>
        private CPosition2 sideTex;                    // Side texture position
        private CPosition2 downTex;                    // Down texture position
        private CPosition2 spritePos;                   // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pUpTex"> Up texture position</param>
        /// <param name="pSideTex">Side texture position</param>
        /// <param name="pDownTex">Down texture position</param>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C3TexturesBlockData(CPosition2 pUpTex, CPosition2 pSideTex, CPosition2 pDownTex, CPosition2 pSpritePos, SBlockInfo pBlockInfo)
        {
            // The constructor takes up, side and down in that order. Swapping pDownTex and
            // pSideTex compiles without error but shows the wrong tiles.
            upTex = pUpTex;
            sideTex = pSideTex;
            downTex = pDownTex;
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
                // The preview uses the side tile, since that is what most faces show.
                Vector2 pos = new Vector2(sideTex.x * CConfigBlocks.C_TILE_SIZE, sideTex.y * CConfigBlocks.C_TILE_SIZE);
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
            // Only Up and Down are special cases. Front, Back, Left and Right all take sideTex.
            switch(pDirection)
            {
                case EDirection.Up:
                    return upTex;
                case EDirection.Down:
                    return downTex;
                default:
                    return sideTex;
            }
        }
    }
}
