using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    /// <summary>
    /// Shared description of one kind of block: flags that drive meshing and collision, plus a
    /// cached texture and sprite. Subclasses draw faces by overriding the empty FaceData methods.
    /// </summary>
    public abstract class CBlockDataBase
    {
        #region public variables
        
        public EBlockType type;
        public EBlockCategory category;
        public short maxHealth;
        public bool hasEmptySpaces;
        public bool hasBoxCollider;
        public bool hasMeshCollider;
        public bool containsAlpha;
        public bool rebuildable;
        /// <summary>
        /// True means the visible faces also serve as collider geometry; false makes CBlock call
        /// the separate Collider methods.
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
        /// Loaded on first access. If loading fails, the error is logged and null is returned, and
        /// the load is tried again on the next access.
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
                        _sprite = CInGameController.Instance.spriteCache.GetSprite(spriteRect);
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
        /// Drops the cached texture and sprite so they are loaded again from texRect and
        /// spriteRect.
        /// </summary>
        public void ClearCache()
        {
            _texture = null;
            _sprite = null;
        }

        #endregion

        /// <summary>
        /// Keeps category in step with type; setting the type field directly leaves category as it
        /// was.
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

        protected abstract CPosition2 TexturePosition(EDirection pDirection);

        #endregion

        #region private classes

        /// <summary>
        /// Builder-style settings. Each setter changes this copy and returns it, so calls must be
        /// chained or the result assigned.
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

            /// <summary>
            /// Range defaults to 9, the same as the range field's default.
            /// </summary>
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
