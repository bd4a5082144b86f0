using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// 4 side texture block data
    /// </summary>
    public sealed class C4TexturesBlockData : CFullBlockData
    {
        // Atributes
        private CPosition2 upTex;                   // Up texture position
        /// <summary>
        /// The constructor takes down before front, which is not the order of the fields.
        /// </summary>
        private CPosition2 downTex;                 // Down texture position
        private CPosition2 frontTex;                // Front texture position
        /// <summary>
        /// This tile covers Back, Left, Right and any other direction.
        /// </summary>
        private CPosition2 sideTex;                 // Side texture position
        private CPosition2 spritePos;               // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pUpTex">Up texture position</param>
        /// <param name="pDownTex">Down texture position</param>
        /// <param name="pFrontTex">Front texture position</param>
        /// <param name="pSideTex">Side texture position</param>
        /// <param name="pSpritePos">Sprite texture position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C4TexturesBlockData(CPosition2 pUpTex, CPosition2 pDownTex, CPosition2 pFrontTex, CPosition2 pSideTex, CPosition2 pSpritePos, SBlockInfo pBlockInfo)
        {
            // Arguments are up, down, front, side. Because all are CPosition2, a wrong order is
            // not caught when compiling.
            upTex = pUpTex;
            downTex = pDownTex;
            frontTex = pFrontTex;
            sideTex = pSideTex;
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
                // The preview rect uses the front tile.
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
            // Front is the only side face with its own tile. Every other direction falls through
            // to sideTex.
            switch (pDirection)
            {
                case EDirection.Up:
                    return upTex;
                case EDirection.Down:
                    return downTex;
                case EDirection.Front:
                    return frontTex;
                default:
                    return sideTex;
            }
        }
    }
}
