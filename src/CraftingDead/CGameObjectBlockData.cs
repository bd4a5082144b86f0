using UnityEngine;
using System;
using SolvoTix;

namespace CraftingDead
{
    /// <summary>
    /// Game object block data
    /// </summary>
    public class CGameObjectBlockData : CBlockDataBase
    {
        // Atributes
        private Vector2 _UVOffset;                            // UV offset
        /// <summary>
        /// Atlas cell in whole tiles. It also serves as the texture, since prop blocks have no
        /// per-face tiles.
        /// </summary>
        private CPosition2 spritePos;                  // Sprite position
        /// <summary>
        /// These are cell offsets of every cell the prop takes up. The single-cell constructor
        /// passes just (0, 0, 0).
        /// </summary>
        public readonly CPosition3[] blockPositions;            // Block positions
        public readonly CPosition3 mainBlockPosition;           // Main block position

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pUVOffset">UV offset</param>
        /// <param name="pPrefabName">Prefab name</param>
        /// <param name="pBlockInfo">Block info</param>
        /// <param name="pBlockPositions">Block positions</param>
        /// <param name="pMainBlockIndex">Main block index</param>
        public CGameObjectBlockData(CPosition2 pSpritePos, Vector2 pUVOffset, string pPrefabName, SBlockInfo pBlockInfo, CPosition3[] pBlockPositions, int pMainBlockIndex = 0)
        {
            spritePos = pSpritePos;
            _UVOffset = pUVOffset;
            // Prefabs load from a Resources folder under Prefabs/. If the name is not found,
            // gameObject stays null and the component is never looked up.
            gameObject = Resources.Load<GameObject>("Prefabs/" + pPrefabName);
            if (gameObject != null)
            {
                // This stays null if the prefab has no CGameObjectComponent.
                this.gameObjectComponent = gameObject.GetComponent<CGameObjectComponent>();
            }
            maxHealth = pBlockInfo.maxHealth;
            hasBoxCollider = pBlockInfo.hasBoxCollider;
            hasMeshCollider = pBlockInfo.hasMeshCollider;
            hasSameColliderGeometry = pBlockInfo.hasSameColliderGeometry;
            hasEmptySpaces = pBlockInfo.transparent;
            range = pBlockInfo.range;
            blockPositions = pBlockPositions;
            // pMainBlockIndex must be a valid index into pBlockPositions. An empty array or an
            // index out of range throws here.
            mainBlockPosition = blockPositions[pMainBlockIndex];
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pSpritePos">Sprite position</param>
        /// <param name="pUVOffset">UV offset</param>
        /// <param name="pPrefabName">Prefab name</param>
        /// <param name="pBlockInfo">Block info</param>
        public CGameObjectBlockData(CPosition2 pSpritePos, Vector2 pUVOffset, string pPrefabName, SBlockInfo pBlockInfo) : this(pSpritePos, pUVOffset, pPrefabName, pBlockInfo, new CPosition3[] { CPosition3.zero }, 0)
        {
        }

        /// <summary>
        /// Sprite UV offset
        /// </summary>
        public Vector2 UVOffset
        {
            get
            {
                // Converts whole-tile units into UV, using 1/16 per tile. For example, an offset
                // of (1, 2) becomes (0.0625, 0.125).
                return new Vector2(this._UVOffset.x * CConfigBlocks.C_TILE_SIZE, this._UVOffset.y * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        /// Game object
        /// </summary>
        public GameObject gameObject { get; private set; }

        /// <summary>
        /// Game object component
        /// </summary>
        public CGameObjectComponent gameObjectComponent { get; private set; }

        /// <summary>
        /// Texture rect
        /// </summary>
        protected sealed override Rect texRect
        {
            get
            {
                // texRect and spriteRect are the same tile, so prop blocks show their sprite cell
                // on both.
                Vector2 pos = new Vector2(spritePos.x * CConfigBlocks.C_TILE_SIZE, spritePos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        /// Sprite rect
        /// </summary>
        protected sealed override Rect spriteRect
        {
            get
            {
                Vector2 pos = new Vector2(spritePos.x * CConfigBlocks.C_TILE_SIZE, spritePos.y * CConfigBlocks.C_TILE_SIZE);
                return new Rect(pos, Vector2.one * CConfigBlocks.C_TILE_SIZE);
            }
        }

        /// <summary>
        /// Texture
        /// </summary>
        public new Texture texture
        {
            get
            {
                // The texture is fetched once and cached. A failed lookup leaves the cache null,
                // so the next read tries again.
                if (_texture == null)
                {
                    try
                    {
                        // This depends on the in-game controller singleton and its sprite cache
                        // being ready when the property is first read.
                        _texture = CSingleton<CInGameController>.Instance.spriteCache.GetTexture(this.texRect, false);
                    }
                    catch (Exception e)
                    {
                        // The error is logged and not rethrown, so callers get null back.
                        CDebug.LogError(type + " ma zle definovanu texturu (" + e.Message + ")");
                    }
                }
                return _texture;
            }
        }

        /// <summary>
        ///  Texture position
        /// </summary>
        /// <param name="pDirection"> Direction</param>
        /// <returns>Texture position</returns>
        protected sealed override CPosition2 TexturePosition(EDirection pDirection)
        {
            // Every direction maps to the sprite cell.
            return spritePos;
        }
    }
}
