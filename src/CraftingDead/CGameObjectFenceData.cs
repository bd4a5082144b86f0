using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Fence block data
    /// </summary>
    public sealed class CGameObjectFenceData : CGameObjectBlockData
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pUVOffset">UV offset</param>
        /// <param name="pNoSide">No side prefab</param>
        /// <param name="pOneSide">One side prefab</param>
        /// <param name="pTwoSides">Two sides prefab</param>
        /// <param name="pThreeSides">Three sides prefab</param>
        /// <param name="pFourSides">Four sides prefab</param>
        /// <param name="pTwoSides90">90 two sides prefab</param>
        /// <param name="pBlockInfo">Block info</param>
        /// <param name="pBlockPositions">Block positions</param>
        /// <param name="pMainBlockIndex">Main block index</param>
        public CGameObjectFenceData(CPosition2 pSpritePos, Vector2 pUVOffset, string pNoSide, string pOneSide, string pTwoSides, string pThreeSides, string pFourSides, string pTwoSides90, SBlockInfo pBlockInfo, CPosition3[] pBlockPositions, int pMainBlockIndex = 0) : base(pSpritePos, pUVOffset, pNoSide, pBlockInfo, pBlockPositions, pMainBlockIndex)
        {
            // The no-side name also goes to the base constructor, so gameObject is the no-side
            // prefab. Each of these loads calls GetComponent directly, so every name must match a
            // prefab under Resources/Prefabs.
            this.NoSide = Resources.Load<GameObject>("Prefabs/" + pNoSide).GetComponent<CGameObjectComponent>(); 
            this.OneSide = Resources.Load<GameObject>("Prefabs/" + pOneSide).GetComponent<CGameObjectComponent>(); 
            this.TwoSide = Resources.Load<GameObject>("Prefabs/" + pTwoSides).GetComponent<CGameObjectComponent>(); 
            this.ThreeSide = Resources.Load<GameObject>("Prefabs/" + pThreeSides).GetComponent<CGameObjectComponent>(); 
            this.FourSide = Resources.Load<GameObject>("Prefabs/" + pFourSides).GetComponent<CGameObjectComponent>(); 
            // A corner, where two sides meet at 90 degrees, needs its own prefab apart from the
            // straight two-side piece.
            this.TwoSide90 = Resources.Load<GameObject>("Prefabs/" + pTwoSides90).GetComponent<CGameObjectComponent>(); 
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pUVOffset">UV offset</param>
        /// <param name="pNoSide">No side prefab</param>
        /// <param name="pOneSide">One side prefab</param>
        /// <param name="pTwoSides">Two sides prefab</param>
        /// <param name="pThreeSides">Three sides prefab</param>
        /// <param name="pFourSides">Four sides prefab</param>
        /// <param name="pTwoSides90">90 two sides prefab</param>
        /// <param name="pBlockInfo">Block info</param>
        public CGameObjectFenceData(CPosition2 pSpritePos, Vector2 pUVOffset, string pNoSide, string pOneSide, string pTwoSides, string pThreeSides, string pFourSides, string pTwoSides90, SBlockInfo pBlockInfo) : this(pSpritePos, pUVOffset, pNoSide, pOneSide, pTwoSides, pThreeSides, pFourSides, pTwoSides90, pBlockInfo, new CPosition3[] { CPosition3.zero }, 0)
        {
        }

        /// <summary>
        /// No side
        /// </summary>
        public CGameObjectComponent NoSide { get; private set; }

        /// <summary>
        /// One side
        /// </summary>
        public CGameObjectComponent OneSide { get; private set; }

        /// <summary>
        /// Two sides
        /// </summary>
        public CGameObjectComponent TwoSide { get; private set; }

        /// <summary>
        /// Three sides
        /// </summary>
        public CGameObjectComponent ThreeSide { get; private set; }

        /// <summary>
        /// Four sides
        /// </summary>
        public CGameObjectComponent FourSide { get; private set; }

        /// <summary>
        /// Two sides 90
        /// </summary>
        public CGameObjectComponent TwoSide90 { get; private set; }
    }
}
