/*
 * Keeps serialized POI data by name and stamps a POI's blocks into a world at a block offset. Data
 * for every configured name is loaded from storage at construction, and UpdatePoi can replace it.
 * LoadMap recycles every chunk, loads a saved world and lays plain ground over the editor map
 * area. LoadPoi clears the loaded chunks before stamping one POI at the origin.
 */
using System;
using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
    public class CPoiGenerator
    {
        //cache
        private CWorld world;
        /// <summary>
        /// Keyed by POI name; UpdatePoi overwrites an entry or adds a new one.
        /// </summary>
        private Dictionary<string, CSerializedPoi> poiCache;

        public CPoiGenerator(CWorld pWorld)
        {
            string[] poiNames = CConfigTerrain.GetAllPoiNames();

            world = pWorld;
            poiCache = new Dictionary<string, CSerializedPoi>(poiNames.Length);
            foreach(string poiName in poiNames)
            {
                UpdatePoi(poiName);
            }
        }

        public void UpdatePoi(string pPoiName)
        {
            UpdatePoi(pPoiName, CStorage.LoadPoi(pPoiName));
        }

        public void UpdatePoi(string pPoiName, CSerializedPoi pPoiData)
        {
            poiCache[pPoiName] = pPoiData;
        }

        public bool GeneratePoi(CWorld pWorld, CPosition3 pBlockPosition, string pPoiName)
        {
            SPoiPosInfo poiPosInfo;
            return GeneratePoi(pWorld, pBlockPosition, pPoiName, out poiPosInfo);
        }

        public bool GeneratePoi(CWorld pWorld, CPosition3 pBlockPosition, string pPoiName, out SPoiPosInfo pPoiInfo)
        {
            CSerializedPoi poi;

            // pro EditorPoi game mode se blokuji prave upravovane POI v cache. Srv musi brat POI ze storage
            if (pWorld.gameMode == CCraftingDead.EGameMode.EditorPoi)
            {
                poi = CStorage.LoadPoi(pPoiName);
            }
            else
            {
                poi = poiCache[pPoiName];
            }
            if (poi == null)
            {
                CDebug.LogError("POI not found: " + pPoiName);
                pPoiInfo = SPoiPosInfo.empty;
                return false;
            }

            // vytvoreni POI z positions v bloku
            pPoiInfo = new SPoiPosInfo(new CPosition2(poi._k[0].x, poi._k[0].z), new CPosition2(poi._k[1].x, poi._k[1].z));

            // Entries 0 and 1 of _k hold the limits whose x and z became pPoiInfo. From index 2
            // on, _k holds block positions relative to the POI and _v the block type at the same
            // index: an entry (1, 0, 2) placed at (10, 5, 10) lands at (11, 5, 12).
            for (int i = 2, iMax = poi._k.Length; i < iMax; i++)
            {
                CPosition3 position = poi._k[i];
                position.x += pBlockPosition.x;
                position.y += pBlockPosition.y;
                position.z += pBlockPosition.z;

                pWorld.CreateBlock(poi._v[i], position,
                    ESource.PoiGenerator);
            }
            return true;
        }

        public bool SetPoi(CPosition3 pPosition, string pPoiName, out SPoiPosInfo pLimits)
        {
            if (GeneratePoi(world, pPosition, pPoiName, out pLimits))
            {
                // Equal min and max on both axes return false, even though GeneratePoi has already
                // created the blocks.
                if(pLimits.limitMin.x == pLimits.limitMax.x && pLimits.limitMin.y == pLimits.limitMax.y)
                {
                    return false;
                }

                return true;
            }

            return false;
        }

        public void LoadMap(string pName)
        {
            CInGameController controller = CSingleton<CInGameController>.Instance;

            // Every current chunk is offered back to the pool before the saved world is loaded.
            controller.chunkRecycler.RecycleAllChunks();

            CSingleton<CCraftingDead>.Instance.storage.LoadWorld(pName, false);

            int limitX = controller.world.EditorMapSize.x;
            int limitZ = controller.world.EditorMapSize.z;
            int groundHeight = controller.world.EditorMapSize.y;

            CPosition3 firstChunkPos = CWorld.GetClosestChunkPosition(-limitX, 0, -limitZ);
            CPosition3 lastChunkPos = CWorld.GetClosestChunkPosition(limitX, 0, limitZ);

            // Only the height is passed, so GeneratePlainVerticalChunks clamps to the configured
            // plain size and uses the default blocks. Columns with saved data are loaded from
            // storage instead.
            for (int x = firstChunkPos.x; x <= lastChunkPos.x; x+= CChunk.smallSize)
            {
                for (int z = firstChunkPos.z; z <= lastChunkPos.z; z+= CChunk.smallSize)
                {
                    controller.levelGenerator.GeneratePlainVerticalChunks(x, z, groundHeight);
                }    
            }

            controller.levelGenerator.SetEditorHelpers();
        }

        public void LoadPoi(string pName)
        {
            CInGameController controller = CSingleton<CInGameController>.Instance;

            // The level generator's chunk radius is compared directly with block coordinates here.
            int chunkVisibility = controller.levelGenerator.chunksVisibility;
            foreach (KeyValuePair<CPosition3, CChunk> pair in controller.world.currentChunks)
            {
                CChunk chunk = pair.Value;
                // These bounds pick the local range of the chunk that lies within -chunkVisibility
                // to chunkVisibility. With a radius of 20 and a smallSize of 16, the chunk at -32
                // covers local 12 to 15 and the chunk at 16 covers local 0 to 3.
                int minX = Math.Abs(chunk.position.x < -chunkVisibility
                    ? chunk.position.x + chunkVisibility
                    : 0);
                int maxX = chunk.position.x + CChunk.smallSize > chunkVisibility ? minX + (chunkVisibility - chunk.position.x) : CChunk.smallSize;
                int minZ = Math.Abs(chunk.position.z < -chunkVisibility
                    ? chunk.position.z + chunkVisibility
                    : 0);
                int maxZ = chunk.position.z + CChunk.smallSize > chunkVisibility ? minZ + (chunkVisibility - chunk.position.z) : CChunk.smallSize;

                for(int i = minX; i < maxX; i++)
                {
                    for(int j = minZ; j < maxZ; j++)
                    {
                        CBlock groundBlock = chunk.GetBlock(i, 0, j);
                        // Within that range, a missing or non-grass block at local y 0 is filled
                        // with Atom at the chunk's base height.
                        if(groundBlock == null || groundBlock.type != EBlockType.Grass)
                        {
                            controller.world.CreateBlock(EBlockType.Atom, chunk.position.x + i, chunk.position.y, chunk.position.z + j,
                                SDirectionInfo.defaultDirection, ESource.PoiGenerator);
                        }
                    }
                }


                for (int x = 0; x < CChunk.smallSize; x++)
                {
                    for (int z = 0; z < CChunk.smallSize; z++)
                    {
                        for (int y = 0; y < CChunk.smallSize; y++)
                        {
                            // The bottom layer is kept only in chunks whose transform sits at
                            // height 0; every other cell is cleared.
                            if(y == 0)
                            {
                                if((int)chunk.transform.position.y == 0)
                                {
                                    continue;
                                }
                            }

                            CBlock block = chunk.GetBlock(x, y, z);
                            if(block != null)
                            {
                                chunk.RemoveBlock(new CPosition3(x, y, z),
                                    ESource.PoiGenerator);
                            }
                        }
                    }
                }
            }

            // The POI is stamped at the origin once the chunks are cleared.
            GeneratePoi(controller.world, CPosition3.zero, pName);
        }

    }
}
