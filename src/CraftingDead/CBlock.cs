/*
 * Represents one cell of a chunk. It holds the cell's local coordinates, block type and block
 * data, facing and tilt, multi-block links and a damage handler created on first use. SetBlock and
 * SetEmpty change what occupies the cell. GetDamage passes hits to the handler, and once it
 * reports death, Remove clears this block and every block after it in the multi-block chain
 * through the chunk. During chunk meshing SetBlockData appends geometry into a shared CMeshData:
 * cube-like blocks emit only faces not hidden by solid neighbours (found through
 * GetBlockWithRotation), while model blocks copy and transform their mesh vertices.
 */
using UnityEngine;

namespace CraftingDead
{
    public class CBlock : IDamageable
    {
        /// <summary>
        /// Set by CreateBoxCollider once the chunk holds a box collider for this cell. It is
        /// checked before creating another so each cell gets at most one, and SetEmpty reads it to
        /// know whether chunk.RemoveBoxCollider must run.
        /// </summary>
        protected bool hasBoxCollider;
        /// <summary>
        /// Null for a standalone block. Otherwise it holds the parent and next links set by
        /// SetMultiObject, which redirect texture, damage and collider handling to the parent.
        /// </summary>
        protected CMultipleBlocksData multipleBlocks;

        public readonly CChunk chunk;
        /// <summary>
        /// Coordinates inside the owning chunk; globalPosition adds them to chunk.position.
        /// </summary>
        public readonly short x;
        public readonly short y;
        public readonly short z;
        public EBlockType type;
        public CBlockDataBase blockData;
        /// <summary>
        /// Facing, texture face and X/Z tilt. CreateGraphicsData overwrites textureDirection before
        /// each face it emits and passes the struct by ref to the face builders.
        /// </summary>
        public SDirectionInfo directions;
        public CGameObjectComponent gameObjectComponent;

        /// <summary>
        /// Created on first use through the DamageHandler property, or by SetBlock with a positive
        /// health. SetBlockInternal and SetEmpty reset it to null.
        /// </summary>
        private CDamageHandlerBase damageHandler;

        #region CONSTRUCTOR
        public CBlock(CChunk pChunk, short x, short y, short z)
        {
            chunk = pChunk;
            this.x = x;
            this.y = y;
            this.z = z;
        }
        #endregion

        #region PUBLIC PROPERTIES
     
        public bool isSpikes
        {
            get { return CConfigBlocks.IsBlockSpikes(type); }
        }

        public bool isDoor
        {
            get { return CConfigBlocks.IsBlockDoor(type); }
        }

        /// <summary>
        /// Looked up in the world by global position on each read rather than stored in this block.
        /// </summary>
        public bool IsDoorOpen
        {
            get { return CInGameController.Instance.world.IsDoorOpen(globalPosition); }
        }

        /// <summary>
        /// Uses health, which does not create a damage handler, so an untouched block reports
        /// blockData.maxHealth.
        /// </summary>
        public SBlockInfo blockInfo
        {
            get { return new SBlockInfo(type, directions.blockDirection, directions.textureDirection, 
                directions.blockRotationX, directions.blockRotationZ, health); }
        }

        public WeaponInfo weaponInfo
        {
            get { return CConfigWeapons.GetWeaponInfo(type); }
        }

        public CPosition3 localPosition
        {
            get { return new CPosition3(x, y, z); }
        }

        public Vector3 localVector
        {
            get { return new Vector3(x, y, z); }
        }

        /// <summary>
        /// Grid position in world cells: chunk.position plus the local offsets. For example, a
        /// chunk at (32,0,16) and local (3,5,7) give (35,5,23).
        /// </summary>
        public CPosition3 globalPosition
        {
            get
            {
                var pos = this.chunk.position;
                pos.x += this.x;
                pos.y += this.y;
                pos.z += this.z;
                return pos;
            }
        }

        /// <summary>
        /// Scene-space counterpart of globalPosition, built from the chunk's transform rather than
        /// its grid position.
        /// </summary>
        public Vector3 globalVector
        {
            get
            {
                return chunk.transform.position + new Vector3(x, y, z);
            }
        }

        /// <summary>
        /// Null for standalone blocks; otherwise whatever parent SetMultiObject recorded.
        /// </summary>
        public CBlock parentBlock
        {
            get
            {
                if (multipleBlocks == null)
                {
                    return null;
                }
                return multipleBlocks.parentBlock;
            }
        }

        /// <summary>
        /// Creates the handler on first read with full blockData.maxHealth, so reading alive or
        /// dead, or calling GetDamage, allocates one while health does not. For a linked child the
        /// handler comes from the parent.
        /// </summary>
        public CDamageHandlerBase DamageHandler
        {
            get
            {
                if (damageHandler == null)
                {
                    AssignDamageHandler(blockData.maxHealth);
                }
                return damageHandler;
            }
        }

        /// <summary>
        /// Without a handler the block is treated as undamaged and reports maxHealth.
        /// </summary>
        public short health
        {
            get
            {
                return damageHandler == null ? blockData.maxHealth : damageHandler.Health;
            }
        }

        /// <summary>
        /// Checks emptiness first so an empty cell never reaches DamageHandler, whose on-demand
        /// creation would dereference the null blockData left by SetEmpty.
        /// </summary>
        public bool alive
        {
            get
            {
                return nonEmpty && DamageHandler.Alive;
            }
        }
        
        /// <summary>
        /// Same short-circuit as alive: an empty cell counts as dead without creating a handler.
        /// </summary>
        public bool dead
        {
            get
            {
                return empty || DamageHandler.Dead;
            }
        }

        public bool empty
        {
            get 
            {
                return type == EBlockType.None;
            }
        }

        public bool nonEmpty
        {
            get
            {
                return type != EBlockType.None;
            }
        }

        public bool hasEmptySpaces
        {
            get
            {
                if (multipleBlocks != null && multipleBlocks.parentBlock != null)
                {
                    return multipleBlocks.parentBlock.blockData.hasBoxCollider;
                }

                return blockData.hasEmptySpaces;
            }
        }

        /// <summary>
        /// Parts of a multi-block object draw with the parent's texture, so the whole object shares
        /// one image.
        /// </summary>
        public Texture texture
        {
            get
            {
                if (multipleBlocks != null && multipleBlocks.parentBlock != null)
                {
                    return multipleBlocks.parentBlock.blockData.texture;
                }
                return blockData.texture;
            }
        }

        #endregion

        #region PUBLIC METHODS

        public override string ToString()
        {
            return "Block: " + type + ", local: " + localPosition + ", chunk: " + chunk.position;
        }

        /// <summary>
        /// Removes the chunk's box collider first, while hasBoxCollider still says one exists. It
        /// then resets every per-cell field, so the cell holds no data, links, model or handler.
        /// </summary>
        public void SetEmpty()
        {
            if (hasBoxCollider)
            {
                chunk.RemoveBoxCollider(localPosition);
            }

            type = EBlockType.None;
            blockData = null;
            multipleBlocks = null;
            hasBoxCollider = false;
            gameObjectComponent = null;
            damageHandler = null;
        }

        /// <summary>
        /// Places block data with the given facing. pSource only matters for torches, whose tilt is
        /// worked out only when a player or NPC places them. A positive pHealth restores a damaged
        /// state (placeholders excepted); otherwise the block starts at full health with no
        /// handler.
        /// </summary>
        public void SetBlock(CBlockDataBase pBlockData, SDirectionInfo pDirections, ESource pSource, short pHealth = 0)
        {
            // The fence variant is computed before directions is stored, because
            // ComputeFenceDirection receives pDirections by ref and may adjust it.
            var fenceDirection = 0;
            if (pBlockData.type == EBlockType.FenceWood)
            {
                // index fence image
                fenceDirection = CInGameController.Instance.world.ComputeFenceDirection(globalPosition, ref pDirections, false);
            }

            directions = pDirections;
            // Must run before the fence step, which replaces the gameObjectComponent set here with
            // the matching variant.
            SetBlockInternal(pBlockData);

            switch (pBlockData.type)
            {
                case EBlockType.Torch:
                    // fix direction
                    if (pSource == ESource.PlayerOrNPC) SetTorchDirection();
                    // add light
                    CCraftingDead.Instance.threadManager.InvokeMain(() => chunk.AddLight(localPosition));
                    break;
                case EBlockType.FenceWood:
                    // fix direction
                    SetFenceDirection(fenceDirection);
                    break;
            }

            // Runs last because SetBlockInternal clears the handler. For example, SetBlock(data,
            // dirs, src, 40) leaves health at 40 instead of maxHealth.
            if (pHealth > 0 && type != EBlockType.Placeholder)
            {
                AssignDamageHandler(pHealth);
            }
        }

        public void SetBlock(EBlockType pBlockType)
        {
            SetBlockInternal(CConfigBlocks.GetBlockData(pBlockType));
        }

        /// <summary>
        /// Shared by both SetBlock overloads. It swaps type and data and drops any handler, so
        /// damage from the previous block does not carry over.
        /// </summary>
        private void SetBlockInternal(CBlockDataBase pBlockData)
        {
            type = pBlockData.type;
            blockData = pBlockData;
            damageHandler = null;

            // Only model-based block data supplies a game object component.
            var blockDataComponent = pBlockData as CGameObjectBlockData;
            if (blockDataComponent != null)
            {
                gameObjectComponent = blockDataComponent.gameObjectComponent;
            }
        }

        // set direction for planted object
        private void SetTorchDirection()
        {
            // Tries the back, right, forward and left neighbours in that order. It tilts toward
            // the first one that is the aimed block and is a solid cube (it exists, has no model
            // component and has no empty spaces). With no match no tilt is set here. For example,
            // aiming at gPos + right sets Z tilt to 45.
            var gPos = globalPosition;
            var aimedPos = CInGameController.Instance.handPicker.AimedBlockPos;
            // Facing is reset to Front, so the wall side is carried only by the X or Z tilt.
            this.directions.blockDirection = EDirection.Front;
            var block = CInGameController.Instance.world.GetBlock(gPos + CPosition3.back, true);
            if (block != null && block.gameObjectComponent == null && !block.hasEmptySpaces && aimedPos == gPos + CPosition3.back)
            {
                // back positive +45
                this.directions.blockRotationX = ERotation.R45;
            }
            else
            {
                block = CInGameController.Instance.world.GetBlock(gPos + CPosition3.right, true);
                if (block != null && block.gameObjectComponent == null && !block.hasEmptySpaces && aimedPos == gPos + CPosition3.right)
                {
                    // right positive +45
                    this.directions.blockRotationZ = ERotation.R45;
                }
                else
                {
                    block = CInGameController.Instance.world.GetBlock(gPos + CPosition3.forward, true);
                    if (block != null && block.gameObjectComponent == null && !block.hasEmptySpaces && aimedPos == gPos + CPosition3.forward)
                    {
                        // front positive -45
                        this.directions.blockRotationX = ERotation.R315;
                    }
                    else
                    {
                        block = CInGameController.Instance.world.GetBlock(gPos + CPosition3.left, true);
                        if (block != null && block.gameObjectComponent == null && !block.hasEmptySpaces && aimedPos == gPos + CPosition3.left)
                        {
                            // left positive -45
                            this.directions.blockRotationZ = ERotation.R315;
                        }
                    }
                }
            }
        }

        // set direction for planted object
        private void SetFenceDirection(int pDirection)
        {
            // Maps the value from ComputeFenceDirection to a model: 1 to 4 select OneSide to
            // FourSide and 5 selects TwoSide90. Any other value keeps the component set by
            // SetBlockInternal. blockData must be a CGameObjectFenceData or the cast throws.
            switch (pDirection)
            {
                case 1:
                    this.gameObjectComponent = ((CGameObjectFenceData)this.blockData).OneSide;
                    break;
                case 2:
                    this.gameObjectComponent = ((CGameObjectFenceData)this.blockData).TwoSide;
                    break;
                case 3:
                    this.gameObjectComponent = ((CGameObjectFenceData)this.blockData).ThreeSide;
                    break;
                case 4:
                    this.gameObjectComponent = ((CGameObjectFenceData)this.blockData).FourSide;
                    break;
                case 5:
                    this.gameObjectComponent = ((CGameObjectFenceData)this.blockData).TwoSide90;
                    break;
            }
        }

        /// <summary>
        /// Only drops the link; a handler already created for this block is kept.
        /// </summary>
        public void SetSingleObject()
        {
            multipleBlocks = null;
        }

        /// <summary>
        /// Handlers are cached, so a block must be linked before anything reads its DamageHandler
        /// if it is to share the parent's.
        /// </summary>
        public void SetMultiObject(CBlock pParent, CBlock pNext)
        {
            multipleBlocks = new CMultipleBlocksData(pParent, pNext);
        }

        private void AssignDamageHandler(short pHealth)
        {
            damageHandler = ReceiveDamageHandler(pHealth);
        }

        /// <summary>
        /// A linked child returns the parent's handler, created on demand from the parent's
        /// maxHealth. pHealth is then ignored, and damage to any part lands on the same handler
        /// object.
        /// </summary>
        private CDamageHandlerBase ReceiveDamageHandler(short pHealth)
        {
            if (multipleBlocks != null && multipleBlocks.parentBlock != null)
            {
                // if this is a next block it has to use parent damage handler
                return multipleBlocks.parentBlock.DamageHandler;
            }
            // Unlinked blocks get their own handler starting at pHealth and also given
            // blockData.maxHealth; the block's damage type selects the variant.
            switch (CConfigBlocks.GetDamageType(type))
            {
                case EDamageType.DamageWood:
                    return new CDamageWoodHandler(pHealth, blockData.maxHealth);
                case EDamageType.DamageHard:
                    return new CDamageHardHandler(pHealth, blockData.maxHealth);
                case EDamageType.DamageNone:
                    // Every indestructible block gets the same shared instance instead of a new
                    // allocation.
                    return CDamageImmortalHandler.sharedInstance;
            }

            // Fallback for any damage type not listed above.
            return new CDamageSoftHandler(pHealth, blockData.maxHealth);
        }

        /// <summary>
        /// Returns true when this hit destroyed the block. pInstantKill ignores pDamageInfo and
        /// calls Die directly.
        /// </summary>
        public bool GetDamage(DamageInfo pDamageInfo, bool pInstantKill = false)
        {
            var damageType = CConfigBlocks.GetDamageType(type);
            CInGameController.Instance.playerManager.audioHandle.PlaySound(CUtility.ConvertDamageTypeToSound(damageType));

            if (pInstantKill)
            {
                DamageHandler.Die();
            }
            else
            {
                DamageHandler.Damage(pDamageInfo);
            }

            // Called after every hit, whether or not the block survives.
            chunk.SaveNext();

            // Destruction always passes PlayerOrNPC as the removal source, whatever caused the
            // damage.
            if (DamageHandler.Dead)
            {
                Remove(ESource.PlayerOrNPC);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Walks the nextBlock chain before removing this cell: for A linked to B linked to C, C
        /// goes first, then B, then A. Only forward links are followed, so removing a middle block
        /// leaves the blocks before it in place.
        /// </summary>
        public void Remove(ESource pSource)
        {
            if (multipleBlocks != null && multipleBlocks.nextBlock != null)
            {
                multipleBlocks.nextBlock.Remove(pSource);
            }

            chunk.RemoveBlock(localPosition, pSource);
        }

        // foreach cubes with mesh data, generates mesh data
        public void SetBlockData(CMeshData pMeshData, SNeighboursInfo pChunkNeighbours)
        {
            // Child cells of a multi-block object emit no geometry. A child only adds a trigger
            // box collider, and only when the parent's data asks for one.
            if (parentBlock != null)
            {
                if (parentBlock.blockData.hasBoxCollider && !hasBoxCollider)
                {
                    CreateBoxCollider(true);
                }
                return;
            }

            if (blockData is CGameObjectBlockData) // during load, spawn game objects from data models
            {
                // Weapons are shown by moving their own game object under the chunk at this cell,
                // instead of merging into the chunk mesh.
                if (blockData.category == EBlockCategory.Weapon)
                {
                    this.gameObjectComponent.gameObject.layer = this.chunk.gameObject.layer;
                    this.gameObjectComponent.transform.SetParent(this.chunk.transform, false);
                    this.gameObjectComponent.transform.localPosition = this.localVector;
                }
                else
                {
                    // Other models are baked into the chunk mesh. Their box collider is made a
                    // trigger exactly when the data also has a mesh collider.
                    ImportDataFromModel(pMeshData, blockData.hasMeshCollider);
                    if (blockData.hasBoxCollider && !hasBoxCollider)
                    {
                        CreateBoxCollider(blockData.hasMeshCollider);
                    }
                }
            }
            else
            {
                // Cube-like blocks emit faces, and their box collider is always created as a
                // trigger.
                CreateGraphicsData(pMeshData, pChunkNeighbours);

                if (blockData.hasBoxCollider && !hasBoxCollider)
                {
                    CreateBoxCollider(true);
                }
            }
        }

        /// <summary>
        /// Every caller checks that hasBoxCollider is false first, so setting the flag here keeps
        /// repeated meshing from stacking colliders on one cell.
        /// </summary>
        private void CreateBoxCollider(bool pHasTrigger)
        {
            chunk.CreateBoxCollider(x, y, z, pHasTrigger);
            hasBoxCollider = true;
        }

        /// <summary>
        /// Finds the neighbour at an offset given in the block's own frame. The offset is rotated
        /// by the facing's yaw (90, 180 or 270 degrees) plus the X/Z tilt, added to the local
        /// coordinates, then looked up here or in a neighbour chunk. For example, a block facing
        /// Right that asks for (0,0,-1) gets the cell at x - 1.
        /// </summary>
        private CBlock GetBlockWithRotation(int offsetX, int offsetY, int offsetZ, SNeighboursInfo pChunkNeighbours)
        {
            CPosition3 pos = new CPosition3();
            switch (directions.blockDirection)
            {
                case EDirection.Right:
                    pos = (CPosition3)(Quaternion.Euler((int)this.directions.blockRotationX, 90f, (int)this.directions.blockRotationZ) * new Vector3(offsetX, offsetY, offsetZ));
                    break;
                case EDirection.Back:
                    pos = (CPosition3)(Quaternion.Euler((int)this.directions.blockRotationX, 180, (int)this.directions.blockRotationZ) * new Vector3(offsetX, offsetY, offsetZ));
                    break;
                case EDirection.Left:
                    pos = (CPosition3)(Quaternion.Euler((int)this.directions.blockRotationX, 270, (int)this.directions.blockRotationZ) * new Vector3(offsetX, offsetY, offsetZ));
                    break;
                default:
                    // Front with no tilt skips the quaternion and uses the offset as given.
                    if ((int)this.directions.blockRotationX == 0 && (int)this.directions.blockRotationZ == 0)
                    {
                        pos = new CPosition3(offsetX, offsetY, offsetZ);
                    }
                    else
                    {
                        pos = (CPosition3)(Quaternion.Euler((int)this.directions.blockRotationX, 0, (int)this.directions.blockRotationZ) * new Vector3(offsetX, offsetY, offsetZ));
                    }
                    break;
            }
            pos.x += this.x;
            pos.y += this.y;
            pos.z += this.z;

            // Inside the chunk's cube the lookup stays local. One step past an edge goes to the
            // matching neighbour chunk with that coordinate wrapped; for example, x == smallSize
            // becomes x = 0 in the right neighbour. The first matching axis wins, and a missing
            // neighbour (a Unity object that converts to false) falls through toward null.
            if (pos.x >= 0 && pos.x < CChunk.smallSize &&
                pos.y >= 0 && pos.y < CChunk.smallSize &&
                pos.z >= 0 && pos.z < CChunk.smallSize)
            {
                return chunk.GetBlock(pos, false);
            }
            else if (pos.x == CChunk.smallSize && pChunkNeighbours.right)
            {
                pos.x = 0;
                return pChunkNeighbours.right.GetBlock(pos);
            }
            else if (pos.x == -1 && pChunkNeighbours.left)
            {
                pos.x = CChunk.smallSize - 1;
                return pChunkNeighbours.left.GetBlock(pos);
            }
            else if (pos.y == CChunk.smallSize && pChunkNeighbours.up)
            {
                pos.y = 0;
                return pChunkNeighbours.up.GetBlock(pos);
            }
            else if (pos.y == -1 && pChunkNeighbours.down)
            {
                pos.y = CChunk.smallSize - 1;
                return pChunkNeighbours.down.GetBlock(pos);
            }
            else if (pos.z == CChunk.smallSize && pChunkNeighbours.forward)
            {
                pos.z = 0;
                return pChunkNeighbours.forward.GetBlock(pos);
            }
            else if (pos.z == -1 && pChunkNeighbours.back)
            {
                pos.z = CChunk.smallSize - 1;
                return pChunkNeighbours.back.GetBlock(pos);
            }
            // CreateGraphicsData treats null as no neighbour, so the face toward a missing chunk
            // is drawn.
            return null;
        }

        /// <summary>
        /// Appends the visible faces of a cube-like block. A face is emitted when this block has
        /// empty spaces, or when the neighbour that way is missing, empty or has empty spaces, or
        /// when the neighbour is water and this block is not. Water beside water therefore hides
        /// the shared face.
        /// </summary>
        private void CreateGraphicsData(CMeshData pMeshData, SNeighboursInfo pChunkNeighbours)
        {
            var generateColliders = blockData.hasMeshCollider;
            var neighbour = GetBlockWithRotation(0, 1, 0, pChunkNeighbours);
            var hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            var renderSeparateBlock = hasEmptySpaces;
            var renderFacesForWater = type != EBlockType.LiquidWater;

            var pos = new Vector3(x, y, z);
            // A negative value means the light has not been computed yet. It is evaluated at most
            // once, on the first face actually drawn, and reused for the rest; a fully hidden
            // block never computes it.
            var lightValue = -1f;

            // hasNeighbour is tested before neighbour.type, so the water check only ever reads a
            // non-null neighbour.
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                // Face builders read textureDirection through the ref parameter, so it must be set
                // before each call.
                directions.textureDirection = EDirection.Up;
                // With matching collider geometry, one call emits both render and collider data.
                // Otherwise the render face is built with colliders off, and the separate collider
                // method adds the collision shape.
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataUp(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataUp(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataUpCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            // The remaining faces repeat the same test with offsets down, -Z (north, Front), +Z
            // (south, Back), +X (east, Right) and -X (west, Left), all rotated through
            // GetBlockWithRotation.
            neighbour = GetBlockWithRotation(0, -1, 0, pChunkNeighbours);
            hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                directions.textureDirection = EDirection.Down;
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataDown(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataDown(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataDownCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            neighbour = GetBlockWithRotation(0, 0, -1, pChunkNeighbours);
            hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                directions.textureDirection = EDirection.Front;
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataNorth(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataNorth(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataNorthCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            neighbour = GetBlockWithRotation(0, 0, 1, pChunkNeighbours);
            hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                directions.textureDirection = EDirection.Back;
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataSouth(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataSouth(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataSouthCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            neighbour = GetBlockWithRotation(1, 0, 0, pChunkNeighbours);
            hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                directions.textureDirection = EDirection.Right;
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataEast(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataEast(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataEastCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            neighbour = GetBlockWithRotation(-1, 0, 0, pChunkNeighbours);
            hasNeighbour = neighbour != null && neighbour.type != EBlockType.None && !neighbour.hasEmptySpaces;
            if (renderSeparateBlock || !hasNeighbour || (renderFacesForWater && neighbour.type == EBlockType.LiquidWater))
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                directions.textureDirection = EDirection.Left;
                if (this.blockData.hasSameColliderGeometry)
                {
                    this.blockData.FaceDataWest(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                }
                else
                {
                    this.blockData.FaceDataWest(pos, pMeshData, ref this.directions, false, lightValue);
                    this.blockData.FaceDataWestCollider(pos, pMeshData, ref this.directions, generateColliders);
                }
            }

            // Blocks with empty spaces also emit four diagonal faces. generateColliders is passed
            // straight through, since these faces have no separate collider variant.
            if (renderSeparateBlock)
            {
                if (lightValue < 0)
                {
                    lightValue = CUtility.ComputeLight(pos, pMeshData.currentChunk, pMeshData.nearLights);
                }
                this.blockData.FaceDataLeftFrontDiagonal(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                this.blockData.FaceDataLeftBackDiagonal(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                this.blockData.FaceDataRightFrontDiagonal(pos, pMeshData, ref this.directions, generateColliders, lightValue);
                this.blockData.FaceDataRightBackDiagonal(pos, pMeshData, ref this.directions, generateColliders, lightValue);
            }
        }

        /// <summary>
        /// Bakes the component's shared mesh into the chunk mesh data. Each vertex gets per-type
        /// adjustments in model space, then the texture-direction yaw, then the block rotation,
        /// then the cell offset. Triangles are appended with indices shifted past the vertices
        /// already present.
        /// </summary>
        private void ImportDataFromModel(CMeshData pMeshData, bool pHasMeshCollider)
        {
            var mesh = this.gameObjectComponent.sharedMesh;
            var rotation = new Vector3(0, CUtility.ConvertDirectionIntoFloat(this.directions.textureDirection), 0);
            // Mesh.vertices and Mesh.triangles return new arrays on each access, so they are read
            // once outside the loops.
            var verticeList = mesh.vertices;
            var verticeListLen = verticeList.Length;
            var triangleList = mesh.triangles;
            var triangles = pMeshData.triangles;
            // Counts are taken before appending. For example, with 120 vertices already present,
            // model index 3 becomes 123. Collider indices use their own count because colVertices
            // grows only for meshes with colliders.
            var verticePointer = pMeshData.vertices.Count;
            var colVerticePointer = pMeshData.colVertices.Count;
            var triangleListLenght = triangleList.Length;
            var isDoorOpen = false;

            // The door's open state is fetched once from the world here instead of once per
            // vertex.
            switch (type)
            {
                case EBlockType.DoorIron:
                case EBlockType.DoorWood:
                case EBlockType.DoorGold:
                case EBlockType.DoorDia:
                    isDoorOpen = IsDoorOpen;
                    break;
            }

            var offset = gameObjectComponent.posOffset;
            // When the texture faces sideways, the model offset's X and Z are swapped (and also
            // negated for Front and Back facings) before ComputeOffset applies the facing.
            switch (directions.textureDirection)
            {
                case EDirection.Right:
                case EDirection.Left:
                    switch (this.directions.blockDirection)
                    {
                        case EDirection.Left:
                        case EDirection.Right:
                            offset = new Vector3(offset.z, offset.y, offset.x);
                            break;
                        case EDirection.Back:
                        case EDirection.Front:
                            offset = new Vector3(-offset.z, offset.y, -offset.x);
                            break;
                    }
                    break;
            }

            // Example: offset (0.1, 0, 0.3) on a block facing Left with textureDirection Front
            // becomes (-0.3, 0, -0.1), then the cell position is added.
            var ownOffset = this.localVector + ComputeOffset(offset, directions.blockDirection);

            for (int i = 0; i < verticeListLen; i++)
            {
                var vertex = verticeList[i];
                switch (type)
                {
                    case EBlockType.Torch: // rotate torch
                        // Shifts vertices a quarter block in model space, before any rotation: Z
                        // tilt moves X and X tilt moves Z. For example, a torch with Z tilt 45,
                        // chosen for a right-hand neighbour, moves +0.25 in X.
                        switch (this.directions.blockRotationZ)
                        {
                            case ERotation.R45:
                                vertex.x += 0.25f;
                                break;
                            case ERotation.R315:
                                vertex.x -= 0.25f;
                                break;
                        }
                        switch (this.directions.blockRotationX)
                        {
                            case ERotation.R45:
                                vertex.z -= 0.25f;
                                break;
                            case ERotation.R315:
                                vertex.z += 0.25f;
                                break;
                        }
                        break;
                    case EBlockType.DoorIron:
                    case EBlockType.DoorWood:
                    case EBlockType.DoorGold:
                    case EBlockType.DoorDia:
                        var door = (CGameObjectDoor)this.gameObjectComponent;
                        if (door != null && isDoorOpen)
                        {
                            // Open doors swing each original vertex 90 degrees around the door
                            // pivot: positive yaw for Front and Left textures, negative for Back
                            // and Right.
                            switch (directions.textureDirection)
                            {
                                case EDirection.Front:
                                case EDirection.Left:
                                    vertex = CUtility.RotateVectorAroundPivot(verticeList[i], door.pivot,
                                        CUtility.Rotate(CUtility.rotateYPlus90, this.directions));
                                    break;
                                case EDirection.Back:
                                case EDirection.Right:
                                    vertex = CUtility.RotateVectorAroundPivot(verticeList[i], door.pivot,
                                        CUtility.Rotate(-CUtility.rotateYPlus90, this.directions));
                                    break;
                            }
                        }
                        break;
                }
                // Order matters: the model-space tweaks above, then the texture yaw, then the
                // block's own rotation, then translation to the cell.
                vertex = CUtility.RotateVector(vertex, rotation);
                vertex = CUtility.Rotate(vertex, this.directions);
                vertex.x += ownOffset.x;
                vertex.y += ownOffset.y;
                vertex.z += ownOffset.z;
                pMeshData.vertices.Add(vertex);
                if (pHasMeshCollider)
                {
                    pMeshData.colVertices.Add(vertex);
                }
            }

            for (int i = 0; i < triangleListLenght; i++)
            {
                var tris = triangleList[i];
                triangles.Add(tris + verticePointer);
                if (pHasMeshCollider)
                {
                    pMeshData.colTriangles.Add(tris + colVerticePointer);
                }
            }

            // Torches use full brightness; other models take one light value for the whole mesh,
            // computed at the cell position.
            var light = type == EBlockType.Torch ? 1f : CUtility.ComputeLight(localVector, pMeshData.currentChunk, pMeshData.nearLights);
            pMeshData.AddUVs(mesh.uv, ((CGameObjectBlockData)blockData).UVOffset, false, light);
        }

        /// <summary>
        /// Turns a model offset to the block's facing in the XZ plane. Back negates it, Left and
        /// Right swap X and Z (Left also negates), and Front or any other value keeps it unchanged.
        /// </summary>
        private Vector3 ComputeOffset(Vector3 pOffset, EDirection pDirection)
        {
            switch (pDirection)
            {
                case EDirection.Left:
                    return new Vector3(-pOffset.z, pOffset.y, -pOffset.x);
                case EDirection.Right:
                    return new Vector3(pOffset.z, pOffset.y, pOffset.x);
                case EDirection.Back:
                    return -pOffset;
                default:
                    return pOffset;
            }
        }

        #endregion
    }
}
