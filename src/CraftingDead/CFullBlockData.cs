/*
 * Each face method passes AddQuad the four corner offsets of one face, measured from the block
 * centre, and the side whose tile it shows. AddQuad turns every corner by the block's direction
 * with CUtility.Rotate, adds pos, and hands the face to the mesh data, then adds that side's tile
 * UVs with the light value. A face is added only when one of these methods is called; which faces
 * get called is decided outside this class.
 */
using UnityEngine;

namespace CraftingDead
{
	/// <summary>
	/// A full 1 x 1 x 1 cube centred on the block position. Each face is a quad listed bottom-left,
	/// top-left, top-right, bottom-right as seen from outside, turned with the block, and takes
	/// the tile of its own side (Up, Down, Front = -z, Back = +z, Right = +x, Left = -x), so the
	/// tiles do not depend on textureDirection.
	/// </summary>
	public abstract class CFullBlockData : CBlockDataBase
	{
		protected CFullBlockData()
		{
		}

		public override void FaceDataUp(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			// All four corners share y = 0.5; for a block at pos (3, 4, 5), the unturned corner
			// (-0.5, 0.5, -0.5) lands at (2.5, 4.5, 4.5).
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Up,
				-0.5f, 0.5f, -0.5f,
				-0.5f, 0.5f, 0.5f,
				0.5f, 0.5f, 0.5f,
				0.5f, 0.5f, -0.5f);
		}

		public override void FaceDataDown(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Down,
				-0.5f, -0.5f, -0.5f,
				0.5f, -0.5f, -0.5f,
				0.5f, -0.5f, 0.5f,
				-0.5f, -0.5f, 0.5f);
		}

		public override void FaceDataNorth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Front,
				-0.5f, -0.5f, -0.5f,
				-0.5f, 0.5f, -0.5f,
				0.5f, 0.5f, -0.5f,
				0.5f, -0.5f, -0.5f);
		}

		public override void FaceDataSouth(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			// The back face runs from +x to -x so that, seen from +z outside, its first corner is
			// still bottom-left.
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Back,
				0.5f, -0.5f, 0.5f,
				0.5f, 0.5f, 0.5f,
				-0.5f, 0.5f, 0.5f,
				-0.5f, -0.5f, 0.5f);
		}

		public override void FaceDataEast(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Right,
				0.5f, -0.5f, -0.5f,
				0.5f, 0.5f, -0.5f,
				0.5f, 0.5f, 0.5f,
				0.5f, -0.5f, 0.5f);
		}

		public override void FaceDataWest(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light)
		{
			AddQuad(pos, pMeshData, ref pDirections, pGenerateColliders, light, EDirection.Left,
				-0.5f, -0.5f, 0.5f,
				-0.5f, 0.5f, 0.5f,
				-0.5f, 0.5f, -0.5f,
				-0.5f, -0.5f, -0.5f);
		}

		/// <summary>
		/// The twelve floats are the four corners in the order the face methods list them; the UVs
		/// that follow use that same corner order.
		/// </summary>
		private void AddQuad(Vector3 pos, CMeshData pMeshData, ref SDirectionInfo pDirections, bool pGenerateColliders, float light, EDirection pSide,
			float x0, float y0, float z0, float x1, float y1, float z1, float x2, float y2, float z2, float x3, float y3, float z3)
		{
			// The same containsAlpha goes to both calls, so the face and its UVs go to the same
			// kind of geometry.
			pMeshData.AddFace(
				pos + CUtility.Rotate(x0, y0, z0, ref pDirections),
				pos + CUtility.Rotate(x1, y1, z1, ref pDirections),
				pos + CUtility.Rotate(x2, y2, z2, ref pDirections),
				pos + CUtility.Rotate(x3, y3, z3, ref pDirections),
				pGenerateColliders, containsAlpha, true);

			Vector2 uv0, uv1, uv2, uv3;
			FaceUVs(pSide, out uv0, out uv1, out uv2, out uv3);
			pMeshData.AddUVs(uv0, uv1, uv2, uv3, containsAlpha, light);
		}
	}
}
