// Stand-in for UnityEngine.Mesh (Unity engine API), written from the project's call sites.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Vertex data as set. The array getters return copies, as the engine does, so a changed array
	/// must be assigned back. Assigning triangles recalculates the bounds. Stored arrays are never
	/// changed in place, only replaced, so holding one is a snapshot.
	/// </summary>
	public sealed class Mesh : Object
	{
		private Vector3[] vertexData = new Vector3[0];
		private Vector3[] normalData = new Vector3[0];
		private Vector2[] uvData = new Vector2[0];
		private Vector2[] uv2Data = new Vector2[0];
		private readonly List<int[]> subMeshes = new List<int[]> { new int[0] };

		internal Vector3[] vertexArray => vertexData;

		/// <summary>All sub-meshes' indices, in order.</summary>
		internal int[] triangleArray
		{
			get
			{
				if (subMeshes.Count == 1)
					return subMeshes[0];

				List<int> lAll = new List<int>();
				foreach (int[] lSubMesh in subMeshes)
					lAll.AddRange(lSubMesh);
				return lAll.ToArray();
			}
		}

		#region Arrays
		public Vector3[] vertices
		{
			get { return (Vector3[])vertexData.Clone(); }
			set { vertexData = Copy(value); }
		}

		public int[] triangles
		{
			get { return (int[])triangleArray.Clone(); }
			set
			{
				subMeshes.Clear();
				subMeshes.Add(Copy(value));
				RecalculateBounds();
			}
		}

		public Vector2[] uv
		{
			get { return (Vector2[])uvData.Clone(); }
			set { uvData = Copy(value); }
		}

		public Bounds bounds { get; set; }
		#endregion

		#region List setters
		public void SetVertices(List<Vector3> inVertices)
		{
			vertices = inVertices.ToArray();
		}

		/// <summary>Sets the indices of one sub-mesh; sub-meshes up to that index are created empty.</summary>
		public void SetTriangles(List<int> triangles, int submesh)
		{
			while (subMeshes.Count <= submesh)
				subMeshes.Add(new int[0]);

			subMeshes[submesh] = triangles.ToArray();
			RecalculateBounds();
		}

		/// <summary>Channel 0 is uv, channel 1 is the second set (uv2).</summary>
		public void SetUVs(int channel, List<Vector2> uvs)
		{
			if (channel == 0)
				uvData = uvs.ToArray();
			else if (channel == 1)
				uv2Data = uvs.ToArray();
		}
		#endregion

		#region Operations
		public void Clear()
		{
			vertexData = new Vector3[0];
			normalData = new Vector3[0];
			uvData = new Vector2[0];
			uv2Data = new Vector2[0];
			subMeshes.Clear();
			subMeshes.Add(new int[0]);
			bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		/// <summary>Each vertex gets the area-weighted average of the normals of its triangles.</summary>
		public void RecalculateNormals()
		{
			Vector3[] lNormals = new Vector3[vertexData.Length];
			int[] lIndices = triangleArray;
			for (int i = 0; i + 2 < lIndices.Length; i += 3)
			{
				int a = lIndices[i], b = lIndices[i + 1], c = lIndices[i + 2];
				if (a < 0 || b < 0 || c < 0 || a >= lNormals.Length || b >= lNormals.Length || c >= lNormals.Length)
					continue;

				Vector3 lFace = Vector3.Cross(vertexData[b] - vertexData[a], vertexData[c] - vertexData[a]);
				lNormals[a] += lFace;
				lNormals[b] += lFace;
				lNormals[c] += lFace;
			}

			for (int i = 0; i < lNormals.Length; i++)
				lNormals[i] = lNormals[i].normalized;

			normalData = lNormals;
		}

		public void RecalculateBounds()
		{
			if (vertexData.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}

			Vector3 lMin = vertexData[0], lMax = vertexData[0];
			foreach (Vector3 v in vertexData)
			{
				lMin = new Vector3(Math.Min(lMin.x, v.x), Math.Min(lMin.y, v.y), Math.Min(lMin.z, v.z));
				lMax = new Vector3(Math.Max(lMax.x, v.x), Math.Max(lMax.y, v.y), Math.Max(lMax.z, v.z));
			}

			bounds = new Bounds((lMin + lMax) * 0.5f, lMax - lMin);
		}

		/// <summary>An independent copy (MeshFilter.mesh makes one for its object).</summary>
		internal Mesh Duplicate()
		{
			Mesh lCopy = new Mesh
			{
				name = name,
				vertexData = vertexData,
				normalData = normalData,
				uvData = uvData,
				uv2Data = uv2Data,
				bounds = bounds,
			};
			lCopy.subMeshes.Clear();
			lCopy.subMeshes.AddRange(subMeshes);
			return lCopy;
		}
		#endregion

		private static T[] Copy<T>(T[] pArray)
		{
			return pArray == null ? new T[0] : (T[])pArray.Clone();
		}
	}
}
