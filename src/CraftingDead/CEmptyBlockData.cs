using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Empty block data
    /// </summary>
    public sealed class CEmptyBlockData : CBlockDataBase
    {
        // Atributes
        private static Rect EmptyRect = new Rect(0f, 0f, 0.1f, 0.1f);

        /// <summary>
        /// Consturctor
        /// </summary>
        public CEmptyBlockData() 
        {
            // Only hasEmptySpaces is set, so health, colliders and range keep whatever defaults
            // the base class gives them.
            hasEmptySpaces = true;
        }

        /// <summary>
        /// Texture rect
        /// </summary>
        protected override Rect texRect { 
            // Texture and sprite share one fixed rect, because nothing is ever drawn from it.
            get { return EmptyRect; } 
        }

        /// <summary>
        /// Sprite rect
        /// </summary>
        protected override Rect spriteRect { 
            get { return EmptyRect; } 
        }

        /// <summary>
        ///  Texture position
        /// </summary>
        /// <param name="pDirection"> Direction</param>
        /// <returns>Texture position</returns>
        protected override CPosition2 TexturePosition (EDirection pDirection)
        {
            // The direction is ignored, and cell (0, 0) is returned for every face.
            return CPosition2.zero;
        }
    }
}
