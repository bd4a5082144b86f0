// Stand-in for UnityEngine.MeshCollider (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The triangles of sharedMesh as they were when it was assigned (later changes to the mesh
	/// count only once it is assigned again), placed in the world by the transform. Rays hit only
	/// the front faces; overlaps and sweeps count both sides.
	/// </summary>
	public class MeshCollider : Collider
	{
		private Mesh mesh;
		private Vector3[] bakedVertices = new Vector3[0];
		private int[] bakedTriangles = new int[0];
		private int bakeCount;

		public Mesh sharedMesh
		{
			get { return mesh; }
			set
			{
				mesh = value;
				bakedVertices = value != null ? value.vertexArray : new Vector3[0];
				bakedTriangles = value != null ? value.triangleArray : new int[0];
				bakeCount++;
			}
		}

		// World-space copy of the baked mesh, rebuilt when it is baked again or the pose changes.
		private int cachedBake = -1;
		private Vector3 cachedPosition;
		private Quaternion cachedRotation;
		private Vector3 cachedScale;
		private Vector3[] worldVertices = new Vector3[0];
		private int[] triangles = new int[0];
		private Vector3 worldMin;
		private Vector3 worldMax;

		private bool UpdateWorld()
		{
			if (mesh == null)
				return false;

			PhysicsQuery.GetPose(transform, out Vector3 lPosition, out Quaternion lRotation, out Vector3 lScale);
			if (bakeCount == cachedBake && lPosition.Equals(cachedPosition) && lRotation.Equals(cachedRotation) && lScale.Equals(cachedScale))
				return triangles.Length > 0;

			cachedBake = bakeCount;
			cachedPosition = lPosition;
			cachedRotation = lRotation;
			cachedScale = lScale;

			Vector3[] lLocal = bakedVertices;
			worldVertices = new Vector3[lLocal.Length];
			worldMin = new Vector3(float.PositiveInfinity, float.PositiveInfinity, float.PositiveInfinity);
			worldMax = new Vector3(float.NegativeInfinity, float.NegativeInfinity, float.NegativeInfinity);
			for (int i = 0; i < lLocal.Length; i++)
			{
				Vector3 v = lPosition + lRotation * Vector3.Scale(lScale, lLocal[i]);
				worldVertices[i] = v;
				worldMin = new Vector3(Math.Min(worldMin.x, v.x), Math.Min(worldMin.y, v.y), Math.Min(worldMin.z, v.z));
				worldMax = new Vector3(Math.Max(worldMax.x, v.x), Math.Max(worldMax.y, v.y), Math.Max(worldMax.z, v.z));
			}

			// Indices outside the vertex array are dropped, as the engine refuses such meshes.
			List<int> lTriangles = new List<int>();
			int[] lIndices = bakedTriangles;
			for (int i = 0; i + 2 < lIndices.Length; i += 3)
			{
				if (InRange(lIndices[i]) && InRange(lIndices[i + 1]) && InRange(lIndices[i + 2]))
					lTriangles.AddRange(new[] { lIndices[i], lIndices[i + 1], lIndices[i + 2] });
			}

			triangles = lTriangles.ToArray();

			// With a negative scale on an odd number of axes the winding flips.
			if (lScale.x * lScale.y * lScale.z < 0f)
			{
				for (int i = 0; i < triangles.Length; i += 3)
				{
					int lSwap = triangles[i + 1];
					triangles[i + 1] = triangles[i + 2];
					triangles[i + 2] = lSwap;
				}
			}

			return triangles.Length > 0;
		}

		private bool InRange(int pIndex)
		{
			return pIndex >= 0 && pIndex < worldVertices.Length;
		}

		internal override bool RaycastShape(Vector3 pOrigin, Vector3 pDirection, float pMaxDistance, out float pDistance, out Vector3 pNormal)
		{
			pDistance = 0f;
			pNormal = Vector3.zero;
			if (!UpdateWorld() || !PhysicsQuery.RayAabb(worldMin, worldMax, pOrigin, pDirection, pMaxDistance))
				return false;

			bool lHit = false;
			float lBest = pMaxDistance;
			for (int i = 0; i < triangles.Length; i += 3)
			{
				if (PhysicsQuery.RayTriangle(worldVertices[triangles[i]], worldVertices[triangles[i + 1]], worldVertices[triangles[i + 2]],
					pOrigin, pDirection, lBest, out float lDistance, out Vector3 lNormal))
				{
					lHit = true;
					lBest = lDistance;
					pNormal = lNormal;
				}
			}

			pDistance = lBest;
			return lHit;
		}

		internal override bool OverlapShape(PhysicsQuery.Shape pShape)
		{
			if (!UpdateWorld())
				return false;

			pShape.GetAabb(out Vector3 lMin, out Vector3 lMax);
			return Overlaps(pShape, Near(lMin, lMax));
		}

		internal override bool SweepShape(PhysicsQuery.Shape pShape, Vector3 pDirection, float pDistance, out float pTime)
		{
			pTime = 0f;
			if (!UpdateWorld())
				return false;

			// Only the triangles near the swept path are tested at each step.
			pShape.GetAabb(out Vector3 lMin, out Vector3 lMax);
			Vector3 lEnd = pDirection * (float.IsInfinity(pDistance) ? 0f : pDistance);
			Vector3 lSweptMin = new Vector3(Math.Min(lMin.x, lMin.x + lEnd.x), Math.Min(lMin.y, lMin.y + lEnd.y), Math.Min(lMin.z, lMin.z + lEnd.z));
			Vector3 lSweptMax = new Vector3(Math.Max(lMax.x, lMax.x + lEnd.x), Math.Max(lMax.y, lMax.y + lEnd.y), Math.Max(lMax.z, lMax.z + lEnd.z));
			List<int> lNear = float.IsInfinity(pDistance) ? Near(worldMin, worldMax) : Near(lSweptMin, lSweptMax);
			if (lNear.Count == 0)
				return false;

			// The hit time comes from stepping the shape along the path and then halving the last
			// step 16 times, so it is an estimate within the final step. Unity's sweeps are
			// computed by PhysX geometry and do not work by stepping.
			return PhysicsQuery.SweepByOverlap(pShape, pDirection, pDistance, worldMin, worldMax, s => Overlaps(s, lNear), out pTime);
		}

		internal override void GetContact(PhysicsQuery.Shape pShape, Vector3 pDirection, out Vector3 pPoint, out Vector3 pNormal)
		{
			pPoint = pShape.center;
			pNormal = -pDirection;
			if (!UpdateWorld())
				return;

			// Of the triangles the shape touches (grown a little), the one facing the motion most.
			PhysicsQuery.Shape lGrown = pShape.Shrunk(-0.01f);
			lGrown.GetAabb(out Vector3 lMin, out Vector3 lMax);
			float lBest = float.PositiveInfinity;
			foreach (int i in Near(lMin, lMax))
			{
				Vector3 a = worldVertices[triangles[i]], b = worldVertices[triangles[i + 1]], c = worldVertices[triangles[i + 2]];
				if (!PhysicsQuery.ShapeTriangle(lGrown, a, b, c))
					continue;

				Vector3 lNormal = Vector3.Cross(b - a, c - a).normalized;
				Vector3 lClosest = PhysicsQuery.ClosestOnTriangle(pShape.center, a, b, c);
				if (pDirection.sqrMagnitude == 0f)
				{
					if (Vector3.Dot(lNormal, pShape.center - lClosest) < 0f)
						lNormal = -lNormal;
				}
				else if (Vector3.Dot(lNormal, pDirection) > 0f)
					lNormal = -lNormal;

				float lScore = pDirection.sqrMagnitude == 0f ? (lClosest - pShape.center).sqrMagnitude : Vector3.Dot(lNormal, pDirection);
				if (lScore < lBest)
				{
					lBest = lScore;
					pPoint = lClosest;
					pNormal = lNormal;
				}
			}
		}

		/// <summary>First indices of the triangles whose bounds meet [pMin, pMax].</summary>
		private List<int> Near(Vector3 pMin, Vector3 pMax)
		{
			List<int> lResult = new List<int>();
			if (!PhysicsQuery.AabbOverlap(pMin, pMax, worldMin, worldMax))
				return lResult;

			for (int i = 0; i < triangles.Length; i += 3)
			{
				Vector3 a = worldVertices[triangles[i]], b = worldVertices[triangles[i + 1]], c = worldVertices[triangles[i + 2]];
				Vector3 lMin = new Vector3(Math.Min(a.x, Math.Min(b.x, c.x)), Math.Min(a.y, Math.Min(b.y, c.y)), Math.Min(a.z, Math.Min(b.z, c.z)));
				Vector3 lMax = new Vector3(Math.Max(a.x, Math.Max(b.x, c.x)), Math.Max(a.y, Math.Max(b.y, c.y)), Math.Max(a.z, Math.Max(b.z, c.z)));
				if (PhysicsQuery.AabbOverlap(pMin, pMax, lMin, lMax))
					lResult.Add(i);
			}

			return lResult;
		}

		private bool Overlaps(PhysicsQuery.Shape pShape, List<int> pTriangles)
		{
			foreach (int i in pTriangles)
			{
				if (PhysicsQuery.ShapeTriangle(pShape, worldVertices[triangles[i]], worldVertices[triangles[i + 1]], worldVertices[triangles[i + 2]]))
					return true;
			}

			return false;
		}
	}
}
