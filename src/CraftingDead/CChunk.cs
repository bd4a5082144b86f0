using System.Collections.Generic;
using SolvoTix;
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// A 10 x 10 x 10 cell of the world. position is its min corner in blocks (a multiple of 10)
	/// and equals transform.position; blocks are indexed [x][y][z] by local position 0..9 and are
	/// created once, then reused when the chunk is recycled. Solid and transparent faces go to two
	/// renderers, collision to a MeshCollider and per-block BoxColliders on this GameObject.
	/// </summary>
	public class CChunk : CMonoBehaviour
	{
		#region CONSTANTS

		public const int smallSize = 10;

		/// <summary>
		/// None comes first, so a fresh chunk is never held back as waiting or saving.
		/// </summary>
		public enum SaveState
		{
			None,
			WantsToSave,
			Saving,
			Saved
		}

		#endregion

		#region SERIALIZABLE FIELDS

		[Tooltip("Povinne. Filter of the solid faces")]
		[SerializeField]
		private MeshFilter meshFilter;

		[Tooltip("Povinne. Renderer of the solid faces")]
		[SerializeField]
		private MeshRenderer meshRenderer;

		[Tooltip("Filter of the transparent faces (child object)")]
		[SerializeField]
		private MeshFilter meshFilterTransparent;

		[Tooltip("Renderer of the transparent faces (child object)")]
		[SerializeField]
		private MeshRenderer meshRendererTransparent;

		[Tooltip("Collider of the chunk; the in-hand chunk has none")]
		[SerializeField]
		private MeshCollider meshCollider;

		#endregion

		#region FIELDS

		/// <summary>
		/// One mesh build at a time runs on the main thread, so all chunks share these lists;
		/// ReduceColliderMesh refills the collider lists itself.
		/// </summary>
		private static readonly CMeshData sharedMeshData = new CMeshData();

		private CBlock[][][] blocks;
		private CWorld world;
		private Mesh mesh;
		private Mesh meshTransparent;
		private Mesh meshColliderMesh;
		private Dictionary<CPosition3, BoxCollider> boxColliders;
		private Dictionary<CPosition3, GameObject> lights;

		#endregion

		#region PROPERTIES

		public CPosition3 position { get; private set; }
		public EBiomeType biomeType { get; set; }
		/// <summary>
		/// Height of the POI relative to the chunk, -1 for none.
		/// </summary>
		public short poiY { get; set; }
		public bool processed { get; set; }
		public bool needsToLoad { get; set; }
		public SaveState saveState { get; set; }
		public bool registeredToUpdate { get; private set; }
		/// <summary>
		/// True once the mesh has been built since Init.
		/// </summary>
		public bool visible { get; private set; }
		public string saveFileName { get; private set; }

		/// <summary>
		/// Non-empty cells keyed by local position.
		/// </summary>
		public Dictionary<CPosition3, CBlock> currentBlocks { get; private set; }

		public Vector3 center
		{
			get { return position.ToVector3() + new Vector3(4.5f, 4.5f, 4.5f); }
		}

		public bool empty
		{
			get { return currentBlocks.Count == 0; }
		}

		/// <summary>
		/// A random global block position inside the chunk.
		/// </summary>
		public CPosition3 randomPosition
		{
			get
			{
				return position + new CPosition3(Random.Range(0, smallSize), Random.Range(0, smallSize), Random.Range(0, smallSize));
			}
		}

		#endregion

		#region LIFE CYCLE

		/// <summary>
		/// Called before the chunk is added to the world's chunks: moves it and empties every cell.
		/// </summary>
		public void Init(CPosition3 pPosition)
		{
			world = CSingleton<CInGameController>.Instance.world;
			if (blocks == null)
			{
				CreateBlocks();
			}
			if (mesh == null)
			{
				CreateMeshes();
			}

			foreach (CBlock block in currentBlocks.Values)
			{
				block.SetEmpty();
			}
			currentBlocks.Clear();
			ReturnLights();

			position = pPosition;
			transform.position = pPosition.ToVector3();
			saveFileName = CStringBuilder.Instance.ToString("chunk_", pPosition.x, ",", pPosition.y, ",", pPosition.z);
			biomeType = EBiomeType.None;
			poiY = -1;
			processed = false;
			needsToLoad = false;
			saveState = SaveState.None;
			registeredToUpdate = false;
			visible = false;

			sharedMeshData.Clear();
			SetMesh(sharedMeshData, true);
			gameObject.SetActive(true);
		}

		public void Disable()
		{
			ReturnLights();
			registeredToUpdate = false;
			visible = false;
			gameObject.SetActive(false);
		}

		private void CreateBlocks()
		{
			blocks = new CBlock[smallSize][][];
			for (short x = 0; x < smallSize; x++)
			{
				blocks[x] = new CBlock[smallSize][];
				for (short y = 0; y < smallSize; y++)
				{
					blocks[x][y] = new CBlock[smallSize];
					for (short z = 0; z < smallSize; z++)
					{
						blocks[x][y][z] = new CBlock(this, x, y, z);
					}
				}
			}

			currentBlocks = new Dictionary<CPosition3, CBlock>(new CPosition3Comparer());
			boxColliders = new Dictionary<CPosition3, BoxCollider>(new CPosition3Comparer());
			lights = new Dictionary<CPosition3, GameObject>(new CPosition3Comparer());
		}

		#endregion

		#region BLOCKS

		/// <summary>
		/// Local position; null outside 0..9, and for an empty cell when pOnlyNonEmpty is true.
		/// </summary>
		public CBlock GetBlock(CPosition3 pLocalPosition, bool pOnlyNonEmpty = true)
		{
			return GetBlock(pLocalPosition.x, pLocalPosition.y, pLocalPosition.z, pOnlyNonEmpty);
		}

		/// <summary>
		/// Local position. pUnchecked skips the range test, for callers that stay inside 0..9.
		/// </summary>
		public CBlock GetBlock(int x, int y, int z, bool pOnlyNonEmpty = true, bool pUnchecked = false)
		{
			if (!pUnchecked && (x < 0 || x >= smallSize || y < 0 || y >= smallSize || z < 0 || z >= smallSize))
			{
				return null;
			}

			CBlock block = blocks[x][y][z];
			return pOnlyNonEmpty && block.empty ? null : block;
		}

		public CPosition3 GetLocalBlockPosition(CPosition3 pGlobalPosition)
		{
			return pGlobalPosition - position;
		}

		public CPosition3 GetLocalBlockPosition(int x, int y, int z)
		{
			return new CPosition3(x - position.x, y - position.y, z - position.z);
		}

		public bool HasBlockAt(CPosition3 pLocalPosition)
		{
			return GetBlock(pLocalPosition, true) != null;
		}

		public CBlock SetBlock(CBlockDataBase pBlockData, CPosition3 pLocalPosition, ref SDirectionInfo pDirections, ESource pSource, short pHealth)
		{
			CBlock block = blocks[pLocalPosition.x][pLocalPosition.y][pLocalPosition.z];
			block.SetBlock(pBlockData, pDirections, pSource, pHealth);
			currentBlocks[pLocalPosition] = block;
			return block;
		}

		/// <summary>
		/// Returns true when a block was removed. The chunk and the neighbours touching the cell
		/// are remeshed.
		/// </summary>
		public bool RemoveBlock(CPosition3 pLocalPosition, ESource pSource)
		{
			CBlock block = GetBlock(pLocalPosition, true);
			if (block == null)
			{
				return false;
			}

			EBlockType type = block.type;
			GameObject light;
			if (lights.TryGetValue(pLocalPosition, out light))
			{
				world.ReturnObjectToPool(light);
				lights.Remove(pLocalPosition);
			}

			block.SetEmpty();
			currentBlocks.Remove(pLocalPosition);
			world.OnBlockRemoved(position + pLocalPosition, type);

			UpdateNext();
			UpdateNeighbour(pLocalPosition.x == 0, CPosition3.left);
			UpdateNeighbour(pLocalPosition.x == smallSize - 1, CPosition3.right);
			UpdateNeighbour(pLocalPosition.y == 0, CPosition3.down);
			UpdateNeighbour(pLocalPosition.y == smallSize - 1, CPosition3.up);
			UpdateNeighbour(pLocalPosition.z == 0, CPosition3.back);
			UpdateNeighbour(pLocalPosition.z == smallSize - 1, CPosition3.forward);

			// Same rule as for placing: loading and the map editor do not save.
			if (pSource != ESource.DiskLoader && pSource != ESource.InitDiskLoader && world.gameMode != CCraftingDead.EGameMode.EditorMap)
			{
				SaveNext();
			}
			return true;
		}

		private void UpdateNeighbour(bool pOnBorder, CPosition3 pOffset)
		{
			if (pOnBorder)
			{
				CChunk chunk = world.GetChunkByChunkPosition(position, pOffset);
				if (chunk)
				{
					chunk.UpdateNext();
				}
			}
		}

		/// <summary>
		/// Main thread only: takes a pooled light for the torch at the local position.
		/// </summary>
		public void AddLight(CPosition3 pLocalPosition)
		{
			// The call is queued, so the torch may be gone by now.
			if (!HasBlockAt(pLocalPosition))
			{
				return;
			}

			GameObject light;
			if (lights.TryGetValue(pLocalPosition, out light))
			{
				world.ReturnObjectToPool(light);
			}
			lights[pLocalPosition] = world.CreateLight((position + pLocalPosition).ToVector3());
		}

		private void ReturnLights()
		{
			foreach (GameObject light in lights.Values)
			{
				world.ReturnObjectToPool(light);
			}
			lights.Clear();
		}

		public void CreateBoxCollider(int x, int y, int z, bool pIsTrigger)
		{
			var localPosition = new CPosition3(x, y, z);
			BoxCollider box;
			if (!boxColliders.TryGetValue(localPosition, out box))
			{
				box = gameObject.AddComponent<BoxCollider>();
				boxColliders.Add(localPosition, box);
			}
			box.center = new Vector3(x, y, z);
			box.size = Vector3.one;
			box.isTrigger = pIsTrigger;
		}

		public void RemoveBoxCollider(CPosition3 pLocalPosition)
		{
			BoxCollider box;
			if (boxColliders.TryGetValue(pLocalPosition, out box))
			{
				Destroy(box);
				boxColliders.Remove(pLocalPosition);
			}
		}

		#endregion

		#region UPDATE AND SAVE

		/// <summary>
		/// Queues a remesh; CWorld runs it in a later frame.
		/// </summary>
		public void UpdateNext()
		{
			if (!registeredToUpdate)
			{
				registeredToUpdate = true;
				world.chunksToUpdate.Enqueue(this);
			}
		}

		/// <summary>
		/// Rebuilds the mesh from every non-empty cell, then queues the collider reduction. The
		/// first build after Init activates the NPCs that wait for this chunk.
		/// </summary>
		public virtual void UpdateMesh()
		{
			registeredToUpdate = false;

			CMeshData meshData = sharedMeshData;
			meshData.Clear();
			meshData.currentChunk = position.ToVector3();
			CollectNearLights(meshData.nearLights);

			SNeighboursInfo neighbours = new SNeighboursInfo
			{
				right = world.GetChunkByChunkPosition(position, CPosition3.right),
				left = world.GetChunkByChunkPosition(position, CPosition3.left),
				up = world.GetChunkByChunkPosition(position, CPosition3.up),
				down = world.GetChunkByChunkPosition(position, CPosition3.down),
				forward = world.GetChunkByChunkPosition(position, CPosition3.forward),
				back = world.GetChunkByChunkPosition(position, CPosition3.back),
			};

			foreach (CBlock block in currentBlocks.Values)
			{
				block.SetBlockData(meshData, neighbours);
			}

			SetMesh(meshData, true);
			world.chunksToReduceMesh.Enqueue(this);

			if (!visible)
			{
				visible = true;
				CSingleton<CInGameController>.Instance.npcManager.OnChunkLoaded(position);
			}
		}

		/// <summary>
		/// Torch light reaches 12 blocks, so lights up to two chunks away count.
		/// </summary>
		private void CollectNearLights(List<Vector3> pNearLights)
		{
			var offset = CPosition3.zero;
			for (offset.x = -2; offset.x <= 2; offset.x++)
			{
				for (offset.y = -2; offset.y <= 2; offset.y++)
				{
					for (offset.z = -2; offset.z <= 2; offset.z++)
					{
						CChunk chunk = world.GetChunkByChunkPosition(position, offset);
						if (chunk)
						{
							foreach (GameObject light in chunk.lights.Values)
							{
								pNearLights.Add(light.transform.position);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Replaces the collider with one built by greedy meshing.
		/// </summary>
		public void ReduceColliderMesh()
		{
			CGreedyMeshing.ReduceMesh(this, sharedMeshData);
			SetColliderMesh(sharedMeshData);
		}

		public void SaveNext()
		{
			if (saveState != SaveState.WantsToSave)
			{
				saveState = SaveState.WantsToSave;
				world.chunksToSave.Add(this);
			}
		}

		/// <summary>
		/// Writes the chunk file and records in the world whether this chunk is generated: a chunk
		/// that a tree or POI of a neighbour column made is saved unprocessed, so its own column is
		/// still generated later. CSerializedChunk sets the state to Saved once written.
		/// </summary>
		public void Save(bool pAsync)
		{
			saveState = SaveState.Saving;
			world.SetProcessedChunkBit(position, processed);
			CSingleton<CCraftingDead>.Instance.storage.SaveChunk(this, world.worldName, world.SupportBinnarySave, !world.EditorLoadMap, pAsync);
		}

		public CSerializedChunk CreateSaveData()
		{
			var data = new CSerializedChunk(this, blocks, world.SupportBinnarySave);
			data.p = processed;
			return data;
		}

		#endregion

		#region MESHES

		protected void CreateMeshes()
		{
			mesh = new Mesh();
			meshFilter.sharedMesh = mesh;

			meshTransparent = new Mesh();
			if (meshFilterTransparent)
			{
				meshFilterTransparent.sharedMesh = meshTransparent;
			}

			meshColliderMesh = new Mesh();
		}

		/// <summary>
		/// Uploads the lists; the light value goes to the second UV channel.
		/// </summary>
		protected void SetMesh(CMeshData pMeshData, bool pUpdateCollider)
		{
			mesh.Clear();
			mesh.SetVertices(pMeshData.vertices);
			mesh.SetTriangles(pMeshData.triangles, 0);
			mesh.SetUVs(0, pMeshData.uv);
			mesh.SetUVs(1, pMeshData.uvLight);
			mesh.RecalculateNormals();

			meshTransparent.Clear();
			meshTransparent.SetVertices(pMeshData.verticesTransparent);
			meshTransparent.SetTriangles(pMeshData.trianglesTransparent, 0);
			meshTransparent.SetUVs(0, pMeshData.uvTransparent);
			meshTransparent.SetUVs(1, pMeshData.uvLightTransparent);
			meshTransparent.RecalculateNormals();

			if (pUpdateCollider)
			{
				SetColliderMesh(pMeshData);
			}
		}

		private void SetColliderMesh(CMeshData pMeshData)
		{
			if (!meshCollider)
			{
				return;
			}

			meshColliderMesh.Clear();
			meshColliderMesh.SetVertices(pMeshData.colVertices);
			meshColliderMesh.SetTriangles(pMeshData.colTriangles, 0);
			// The collider rebuilds only when its mesh is assigned again.
			meshCollider.sharedMesh = null;
			meshCollider.sharedMesh = meshColliderMesh;
		}

		/// <summary>
		/// Sets this chunk's light-map offset: x is 0.7 by day, 0 at night, or the torchlight.
		/// </summary>
		public void SetMaterialOffset(Vector2 pOffset)
		{
			meshRenderer.material.SetTextureOffset("_LightMap", pOffset);
			if (meshRendererTransparent)
			{
				meshRendererTransparent.material.SetTextureOffset("_LightMap", pOffset);
			}
		}

		#endregion
	}
}
