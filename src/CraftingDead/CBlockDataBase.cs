/*
 * Holds the per-type block settings and the geometry hooks CBlock uses when meshing. Subclasses
 * supply the atlas rects and tile positions. The texture and sprite are fetched from the sprite
 * cache on first read and kept until ClearCache. CBlock.CreateGraphicsData calls the face methods,
 * which do nothing here; subclasses build quads with the UV helpers, all of which reduce to
 * TileUVs. SBlockInfo is a chainable value carrying the same kinds of settings.
 */
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public abstract class CBlockDataBase
    {
        #region public variables
        
        public EBlockType type;
        public EBlockCategory category;
        public short maxHealth;
        /// <summary>
        /// CBlock treats such blocks as not hiding neighbouring faces, and draws all of their faces
        /// plus the four diagonals.
        /// </summary>
        public bool hasEmptySpaces;
        public bool hasBoxCollider;
        public bool hasMeshCollider;
        public bool containsAlpha;
        public bool rebuildable;
        /// <summary>
        /// When false, CBlock builds each face twice: the visible face with colliders off, then the
        /// matching Collider method for collision.
        /// </summary>
        public bool hasSameColliderGeometry = true;
        public float range = 9f;

        #endregion

        #region private variables

        protected Texture _texture;
        protected Sprite _sprite;

        #endregion

        #region constructor

        protected CBlockDataBase()
        {
        }

        #endregion

        #region graphics

        /// <summary>
        /// A failed lookup is logged with the block type and exception message and leaves the cache
        /// null, so each later read tries again.
        /// </summary>
        public Texture texture
        {
            get
            {
                if (_texture == null)
                {
                    try
                    {
                        _texture = CInGameController.Instance.spriteCache.GetTexture(texRect);
                    }
                    catch(System.Exception ex)
                    {
                        CDebug.LogError("" + type + " ma zle definovanu texturu (" + ex.Message + ")");
                    }
                }
                return _texture;
            }
        }

        protected abstract Rect texRect { get; }

        public Sprite sprite
        {
            get
            {
                if (_sprite == null)
                {
                    try
                    {
                        _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteRect, SpriteMeshType.FullRect);
                    }
                    catch (System.Exception ex)
                    {
                        CDebug.LogError("" + type + " ma zle definovany sprite (" + ex.Message + ")");
                    }
                }
                return _sprite;
            }
        }

        protected abstract Rect spriteRect { get; }

        /// <summary>
        /// Forces the texture and sprite to be fetched again on their next read.
        /// </summary>
        public void ClearCache()
        {
            _texture = null;
            _sprite = null;
        }

        #endregion

        /// <summary>
        /// Keeps category in step with type through CConfigBlocks.
        /// </summary>
        public void SetType(EBlockType pType)
        {
            type = pType;
            category = CConfigBlocks.GetBlockCategory(pType);
        }

        #region faces methods

        // face of blockdata
        public virtual void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        /// <summary>
        /// Each face builder is empty here, so a subclass that overrides none of them adds no
        /// geometry.
        /// </summary>
        public virtual void FaceDataDown(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataNorth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataEast(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataWest(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        /// <summary>
        /// CBlock requests the diagonal faces only for blocks with empty spaces.
        /// </summary>
        public virtual void FaceDataLeftFrontDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataLeftBackDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataRightFrontDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        public virtual void FaceDataRightBackDiagonal(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
        {
        }

        /// <summary>
        /// CBlock calls the collider-only variants only when hasSameColliderGeometry is false; the
        /// defaults add nothing.
        /// </summary>
        public virtual void FaceDataUpCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        public virtual void FaceDataDownCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        public virtual void FaceDataNorthCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        public virtual void FaceDataSouthCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        public virtual void FaceDataEastCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        public virtual void FaceDataWestCollider(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders)
        {
        }

        #endregion

        #region helpers

        /// <summary>
        /// Atlas tile of the given face in tile units; TileUVs scales it by C_TILE_SIZE.
        /// </summary>
        protected abstract CPosition2 TexturePosition(EDirection pDirection);

        /// <summary>
        /// Corners of the face's atlas tile in quad order: bottom-left, top-left, top-right,
        /// bottom-right.
        /// </summary>
        protected void FaceUVs(EDirection pDirection, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, out Vector2 uv3)
        {
            TileUVs(pDirection, 0f, 0f, 1f, 1f, out uv0, out uv1, out uv2, out uv3);
        }

        /// <summary>
        /// Bottom half of the tile when pBottomHalf, top half otherwise. For example, the top half
        /// of tile (2,3) spans v from 3.5 to 4 tiles.
        /// </summary>
        protected void FaceHalfVerticalUVs(EDirection pDirection, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, out Vector2 uv3, bool pBottomHalf)
        {
            TileUVs(pDirection, 0f, pBottomHalf ? 0f : 0.5f, 1f, 0.5f, out uv0, out uv1, out uv2, out uv3);
        }

        /// <summary>
        /// Right or left half of the tile at full height.
        /// </summary>
        protected void FaceHalfHorizontalUVs(EDirection pDirection, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, out Vector2 uv3, bool pRightHalf)
        {
            TileUVs(pDirection, pRightHalf ? 0.5f : 0f, 0f, 0.5f, 1f, out uv0, out uv1, out uv2, out uv3);
        }

        /// <summary>
        /// One quarter: pRightHalf picks the column and pBottomHalf the row.
        /// </summary>
        protected void FaceQuarterUVs(EDirection pDirection, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, out Vector2 uv3, bool pRightHalf, bool pBottomHalf)
        {
            TileUVs(pDirection, pRightHalf ? 0.5f : 0f, pBottomHalf ? 0f : 0.5f, 0.5f, 0.5f, out uv0, out uv1, out uv2, out uv3);
        }

        /// <summary>
        /// Half tile cut on the diagonal. The flags place the right-angle corner (left or right,
        /// bottom or top); the order is corner, the other end of its horizontal edge, the other end
        /// of its vertical edge, or reversed when pCornerLast is true.
        /// </summary>
        protected void FaceTriangleUVs(EDirection pDirection, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, bool pCornerLeft, bool pCornerBottom, bool pCornerLast)
        {
            // Example: corner left and bottom with pCornerLast false gives bottom-left,
            // bottom-right, top-left. With pCornerLast true it gives top-left, bottom-right,
            // bottom-left.
            Vector2 bottomLeft, topLeft, topRight, bottomRight;
            FaceUVs(pDirection, out bottomLeft, out topLeft, out topRight, out bottomRight);
            Vector2 corner = pCornerLeft ? (pCornerBottom ? bottomLeft : topLeft) : (pCornerBottom ? bottomRight : topRight);
            Vector2 horizontal = pCornerLeft ? (pCornerBottom ? bottomRight : topRight) : (pCornerBottom ? bottomLeft : topLeft);
            Vector2 vertical = pCornerLeft ? (pCornerBottom ? topLeft : bottomLeft) : (pCornerBottom ? topRight : bottomRight);
            uv0 = pCornerLast ? vertical : corner;
            uv1 = horizontal;
            uv2 = pCornerLast ? corner : vertical;
        }

        /// <summary>
        /// A part of the tile given in tile units (0..1) from its bottom-left corner.
        /// </summary>
        private void TileUVs(EDirection pDirection, float pX, float pY, float pWidth, float pHeight, out Vector2 uv0, out Vector2 uv1, out Vector2 uv2, out Vector2 uv3)
        {
            // Example with tile (2,3), pX 0.5, width 0.5 and full height: u runs from 2.5 to 3
            // tiles and v from 3 to 4, each multiplied by C_TILE_SIZE.
            CPosition2 tile = TexturePosition(pDirection);
            float u0 = (tile.x + pX) * CConfigBlocks.C_TILE_SIZE;
            float v0 = (tile.y + pY) * CConfigBlocks.C_TILE_SIZE;
            float u1 = u0 + pWidth * CConfigBlocks.C_TILE_SIZE;
            float v1 = v0 + pHeight * CConfigBlocks.C_TILE_SIZE;
            uv0 = new Vector2(u0, v0);
            uv1 = new Vector2(u0, v1);
            uv2 = new Vector2(u1, v1);
            uv3 = new Vector2(u1, v0);
        }

        #endregion

        #region private classes

        /// <summary>
        /// Chainable settings value. The constructor defaults (same collider geometry, range 9)
        /// match the class field defaults.
        /// </summary>
        public struct SBlockInfo
        {
            public short maxHealth;
            public bool hasBoxCollider;
            public bool hasMeshCollider;
            public bool hasSameColliderGeometry;
            public bool transparent;
            public bool rebuildable;
            public bool containsAlpha;
            public float range;

            public SBlockInfo(short pMaxHealth, bool pHasMeshCollider, bool pHasSameColliderGeometry = true, bool pHasBoxCollider = false,
                bool pTransparent = false, bool pRebuildable = false, float pRange = 9f, bool pContainsAlpha = false)
            {
                maxHealth = pMaxHealth;
                hasMeshCollider = pHasMeshCollider;
                hasSameColliderGeometry = pHasSameColliderGeometry;
                hasBoxCollider = pHasBoxCollider;
                transparent = pTransparent;
                rebuildable = pRebuildable;
                containsAlpha = pContainsAlpha;
                range = pRange;
            }

            /// <summary>
            /// Each setter changes the receiver and returns a copy of it, so a chain on a new value
            /// carries every change. For example, new SBlockInfo(10,
            /// false).HasBoxCollider(true).Range(4f) ends with both set.
            /// </summary>
            public SBlockInfo Health(short pMaxHealth)
            {
                maxHealth = pMaxHealth;
                return this;
            }

            public SBlockInfo HasMeshCollider(bool pHasMeshCollider)
            {
                hasMeshCollider = pHasMeshCollider;
                return this;
            }

            public SBlockInfo HasSameColliderGeometry(bool pHasSameColliderGeometryCollider)
            {
                hasSameColliderGeometry = pHasSameColliderGeometryCollider;
                return this;
            }

            public SBlockInfo HasBoxCollider(bool pHasBoxCollider)
            {
                hasBoxCollider = pHasBoxCollider;
                return this;
            }

            public SBlockInfo Transparent(bool pTransparent)
            {
                transparent = pTransparent;
                return this;
            }

            public SBlockInfo Range(float pRange)
            {
                range = pRange;
                return this;
            }

            public SBlockInfo ContainsAlpha(bool pContainsAlpha)
            {
                containsAlpha = pContainsAlpha;
                return this;
            }
        }

        #endregion
    }
}
