/*
 * Growing buffers for one mesh build: vertices, triangle indices, UVs and light UVs for opaque and
 * for transparent geometry, plus separate collider lists. AddFace appends a triangle or a quad to
 * the chosen lists, with indices computed from their current counts. The AddUVs overloads append
 * the matching texture and light coordinates. Callers must add UVs for each render face with the
 * same vertex count and transparency, so the parallel lists stay index-aligned. Clear empties
 * every list between builds while keeping the capacity already allocated.
 */
namespace CraftingDead
{
    using System.Collections.Generic;
    using SolvoTix;
    using UnityEngine;

    public class CMeshData
    {
        #region FIELDS

        /// <summary>
        /// Initial list capacities, so that large builds rarely reallocate while they grow.
        /// </summary>
        private const int C_COLLIDER_MESH_SIZE = 32000;
        private const int C_SOLID_MESH_SIZE = 32000;
        private const int C_TRANSPARENT_MESH_SIZE = 1000;

        /// <summary>
        /// Collider geometry, filled independently of render geometry; greedy meshing writes only
        /// to these two lists.
        /// </summary>
        public readonly List<Vector3> colVertices = new List<Vector3>(C_COLLIDER_MESH_SIZE);
        public readonly List<int> colTriangles = new List<int>(C_COLLIDER_MESH_SIZE);

        public readonly List<Vector3> vertices = new List<Vector3>(C_SOLID_MESH_SIZE);
        public readonly List<int> triangles = new List<int>(C_SOLID_MESH_SIZE);
        /// <summary>
        /// Each entry pairs with the vertex at the same index in vertices.
        /// </summary>
        public readonly List<Vector2> uv = new List<Vector2>(C_SOLID_MESH_SIZE);
        /// <summary>
        /// Per-vertex light: x holds the light level and y is 0.5 in every overload.
        /// </summary>
        public readonly List<Vector2> uvLight = new List<Vector2>();

        public readonly List<Vector3> verticesTransparent = new List<Vector3>(C_TRANSPARENT_MESH_SIZE);
        public readonly List<int> trianglesTransparent = new List<int>(C_TRANSPARENT_MESH_SIZE);
        public readonly List<Vector2> uvTransparent = new List<Vector2>(C_TRANSPARENT_MESH_SIZE);
        public readonly List<Vector2> uvLightTransparent = new List<Vector2>();

        public Vector3 currentChunk;

        public List<Vector3> nearLights = new List<Vector3>();

        #endregion

        #region METHODS

        /// <summary>
        /// Indices are taken from the list count after appending, so each triangle points at the
        /// three vertices just added: with 6 vertices already stored, the new triangle is 6, 7, 8.
        /// </summary>
        public void AddFace(Vector3 vertex1, Vector3 vertex2, Vector3 vertex3, bool pGenerateCollider, bool pTransparent, bool pGenerateMesh = true)
        {
            // pGenerateMesh false gives collider-only geometry, and pGenerateCollider false gives
            // render-only geometry.
            if(pGenerateMesh)
            {
                if(pTransparent)
                {
                    this.verticesTransparent.Add(vertex1);
                    this.verticesTransparent.Add(vertex2);
                    this.verticesTransparent.Add(vertex3);

                    var vertexCount = this.verticesTransparent.Count;

                    this.trianglesTransparent.Add(vertexCount - 3);
                    this.trianglesTransparent.Add(vertexCount - 2);
                    this.trianglesTransparent.Add(vertexCount - 1);
                }
                else
                {
                    this.vertices.Add(vertex1);
                    this.vertices.Add(vertex2);
                    this.vertices.Add(vertex3);

                    var vertexCount = this.vertices.Count;

                    this.triangles.Add(vertexCount - 3);
                    this.triangles.Add(vertexCount - 2);
                    this.triangles.Add(vertexCount - 1);
                }
            }

            if(pGenerateCollider)
            {
                this.colVertices.Add(vertex1);
                this.colVertices.Add(vertex2);
                this.colVertices.Add(vertex3);

                var vertexCount = this.colVertices.Count;

                this.colTriangles.Add(vertexCount - 3);
                this.colTriangles.Add(vertexCount - 2);
                this.colTriangles.Add(vertexCount - 1);
            }
        }

        /// <summary>
        /// The quad is split into triangles 0-1-2 and 0-2-3, so its four vertices must go around
        /// the edge in order. The first quad in an empty list yields indices 0,1,2,0,2,3.
        /// </summary>
        public void AddFace(Vector3 vertex1, Vector3 vertex2, Vector3 vertex3, Vector3 vertex4, bool pGenerateCollider, bool pTransparent, bool pGenerateMesh = true)
        {
            if(pGenerateMesh)
            {
                if(pTransparent)
                {
                    this.verticesTransparent.Add(vertex1);
                    this.verticesTransparent.Add(vertex2);
                    this.verticesTransparent.Add(vertex3);
                    this.verticesTransparent.Add(vertex4);

                    var vertexCount = this.verticesTransparent.Count;

                    this.trianglesTransparent.Add(vertexCount - 4);
                    this.trianglesTransparent.Add(vertexCount - 3);
                    this.trianglesTransparent.Add(vertexCount - 2);

                    this.trianglesTransparent.Add(vertexCount - 4);
                    this.trianglesTransparent.Add(vertexCount - 2);
                    this.trianglesTransparent.Add(vertexCount - 1);
                }
                else
                {
                    this.vertices.Add(vertex1);
                    this.vertices.Add(vertex2);
                    this.vertices.Add(vertex3);
                    this.vertices.Add(vertex4);

                    var vertexCount = this.vertices.Count;

                    this.triangles.Add(vertexCount - 4);
                    this.triangles.Add(vertexCount - 3);
                    this.triangles.Add(vertexCount - 2);

                    this.triangles.Add(vertexCount - 4);
                    this.triangles.Add(vertexCount - 2);
                    this.triangles.Add(vertexCount - 1);
                }
            }

            if(pGenerateCollider)
            {
                this.colVertices.Add(vertex1);
                this.colVertices.Add(vertex2);
                this.colVertices.Add(vertex3);
                this.colVertices.Add(vertex4);

                var vertexCount = this.colVertices.Count;

                this.colTriangles.Add(vertexCount - 4);
                this.colTriangles.Add(vertexCount - 3);
                this.colTriangles.Add(vertexCount - 2);

                this.colTriangles.Add(vertexCount - 4);
                this.colTriangles.Add(vertexCount - 2);
                this.colTriangles.Add(vertexCount - 1);
            }
        }

        /// <summary>
        /// This overload takes Vector3 values, which Unity's implicit conversion turns into Vector2
        /// by dropping z. Every vertex of the face gets the same light.
        /// </summary>
        public void AddUVs(Vector3 pUV1, Vector3 pUV2, Vector3 pUV3, bool pTransparent, float pLight)
        {
            var light = new Vector2(pLight, 0.5f);

            if(pTransparent)
            {
                this.uvLightTransparent.Add(light);
                this.uvLightTransparent.Add(light);
                this.uvLightTransparent.Add(light);

                this.uvTransparent.Add(pUV1);
                this.uvTransparent.Add(pUV2);
                this.uvTransparent.Add(pUV3);
            }
            else
            {
                this.uvLight.Add(light);
                this.uvLight.Add(light);
                this.uvLight.Add(light);

                this.uv.Add(pUV1);
                this.uv.Add(pUV2);
                this.uv.Add(pUV3);
            }
        }

        /// <summary>
        /// Four-corner version for quads, matching the quad AddFace; all four corners share one
        /// light value.
        /// </summary>
        public void AddUVs(Vector2 pUV1, Vector2 pUV2, Vector2 pUV3, Vector2 pUV4, bool pTransparent, float pLight)
        {
            var light = new Vector2(pLight, 0.5f);

            if(pTransparent)
            {
                this.uvLightTransparent.Add(light);
                this.uvLightTransparent.Add(light);
                this.uvLightTransparent.Add(light);
                this.uvLightTransparent.Add(light);

                this.uvTransparent.Add(pUV1);
                this.uvTransparent.Add(pUV2);
                this.uvTransparent.Add(pUV3);
                this.uvTransparent.Add(pUV4);
            }
            else
            {
                this.uvLight.Add(light);
                this.uvLight.Add(light);
                this.uvLight.Add(light);
                this.uvLight.Add(light);

                this.uv.Add(pUV1);
                this.uv.Add(pUV2);
                this.uv.Add(pUV3);
                this.uv.Add(pUV4);
            }
        }

        public void AddUVs(Vector2[] pUVs, Vector2 pUVOffset, bool pTransparent, float pLight)
        {
            // A zero offset skips the per-element loop and appends the array in one range.
            // Otherwise each UV gets the offset added: (0.5, 0.5) plus (0.25, 0) gives (0.75,
            // 0.5).
            if(pUVOffset == CVector2.zero)
            {
                this.AddUVs(pUVs, pTransparent, pLight);
            }
            else
            {
                // Light UVs are added first, one per UV, so both lists grow by pUVs.Length.
                this.AddLightUVs(pLight, pUVs.Length, pTransparent);

                if(pTransparent)
                {
                    for(int i = pUVs.Length, j = 0; j < i; j++)
                    {
                        this.uvTransparent.Add(pUVs[j] + pUVOffset);
                    }
                }
                else
                {
                    for(int i = pUVs.Length, j = 0; j < i; j++)
                    {
                        this.uv.Add(pUVs[j] + pUVOffset);
                    }
                }
            }
        }

        public void AddUVs(Vector2[] pUVs, bool pTransparent, float pLight)
        {
            this.AddLightUVs(pLight, pUVs.Length, pTransparent);

            if(pTransparent)
            {
                this.uvTransparent.AddRange(pUVs);
            }
            else
            {
                this.uv.AddRange(pUVs);
            }
        }

        /// <summary>
        /// Appends pCount copies of the same light coordinate to the opaque or the transparent
        /// list.
        /// </summary>
        private void AddLightUVs(float pValue, int pCount, bool pTransparent)
        {
            var light = new Vector2(pValue, 0.5f);

            if(pTransparent)
            {
                for(int i = 0; i < pCount; ++i)
                {
                    this.uvLightTransparent.Add(light);
                }
            }
            else
            {
                for(int i = 0; i < pCount; ++i)
                {
                    this.uvLight.Add(light);
                }
            }
        }

        /// <summary>
        /// Empties every list, including nearLights; currentChunk keeps its value.
        /// </summary>
        public void Clear()
        {
            this.colTriangles.Clear();
            this.colVertices.Clear();
            this.vertices.Clear();
            this.triangles.Clear();
            this.uv.Clear();
            this.uvLight.Clear();

            this.verticesTransparent.Clear();
            this.trianglesTransparent.Clear();
            this.uvTransparent.Clear();
            this.uvLightTransparent.Clear();
            this.nearLights.Clear();
        }

        #endregion
    }
}
