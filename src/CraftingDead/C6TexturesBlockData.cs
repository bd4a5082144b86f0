using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// 6 side texture block data
    /// </summary>
    public sealed class C6TexturesBlockData : CFullBlockData
    {
        // Attributes
        private CPosition2 upTex;                    // Up texture position
        /// <summary>
        /// One tile per face, so no direction shares a tile with another.
        /// </summary>
        private CPosition2 downTex;                  // Down texture position
        private CPosition2 frontTex;                 // Front texture position
        private CPosition2 backTex;                  // Back texture position
        private CPosition2 rightTex;                 // Right texture position
        private CPosition2 leftTex;                  // Left texture position
        private CPosition2 spritePos;               // Sprite position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pUpTex">Up texture position</param>
        /// <param name="pDownTex">Down texture position</param>
        /// <param name="pFrontTex">Front texture position</param>
        /// <param name="pBackTex">Back texture position</param>
        /// <param name="pLeftTex">Left texture position</param>
        /// <param name="pRightTex">Right texture position</param>
        /// <param name="pSpriteTex">Sprite texture position</param>
        /// <param name="pBlockInfo">Block info</param>
        public C6TexturesBlockData(CPosition2 pUpTex, CPosition2 pDownTex, CPosition2 pFrontTex, CPosition2 pBackTex, CPosition2 pLeftTex, CPosition2 pRightTex, CPosition2 pSpriteTex, SBlockInfo pBlockInfo)
        {
            // The constructor takes left before right, while the fields list right before left.
            // Keep this mapping if the parameters are reordered.
            upTex = pUpTex;
            downTex = pDownTex;
            frontTex = pFrontTex;
            backTex = pBackTex;
            leftTex = pLeftTex;
            rightTex = pRightTex;
            spritePos = pSpriteTex;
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
            // Each of the six named directions has its own tile.
            switch (pDirection)
            {
                case EDirection.Up:
                    return upTex;
                case EDirection.Down:
                    return downTex;
                case EDirection.Front:
                    return frontTex;
                case EDirection.Back:
                    return backTex;
                case EDirection.Left:
                    return leftTex;
                case EDirection.Right:
                    return rightTex;
                default:
                    // A direction outside the six named ones gets atlas cell (0, 0) instead of
                    // throwing.
                    return CPosition2.zero;
            }
        }
    }
}
