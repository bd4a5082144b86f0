/*
 * Builds a merged collider mesh for a chunk by greedy meshing over a 10-block cube. For each axis
 * it sweeps the planes between block layers and fills a 10×10 mask that marks where a block with a
 * mesh collider faces one without. It then covers equal runs of the mask with as few rectangles as
 * it can and writes each one as a collider-only quad into pMeshData. Only the collider lists are
 * cleared and filled; render vertices, triangles and UVs are left as they are.
 */
namespace CraftingDead
{
    using UnityEngine;

    public static class CGreedyMeshing
    {
        public static void ReduceMesh(CChunk chunk, CMeshData pMeshData)
        {
            pMeshData.colVertices.Clear();
            pMeshData.colTriangles.Clear();
            var x = new int[3];
            var q = new int[3];
            var du = new int[3];
            var dv = new int[3];
            // One entry per cell of a 10×10 slice. The width scan reads mask[n + w] before it
            // checks i + w, and at most that reaches index 100, which is still inside the array.
            var mask = new int[121];

            for(var d = 0; d < 3; d++)
            {
                // u and v are the two axes across the slice: for d = 0 they are 1 and 2, and for d
                // = 2 they are 0 and 1.
                var u = (d + 1) % 3;
                var v = (d + 2) % 3;

                System.Array.Clear(mask, 0, mask.Length);
                System.Array.Clear(x, 0, 3);
                System.Array.Clear(q, 0, 3);
                // q is the unit step along d, used to reach the block on the far side of the
                // current plane.
                q[d] = 1;

                // Starting at -1 puts the first plane before layer 0 and the last one after layer
                // 9, so faces on the chunk border are found. x[d] is advanced inside the body, not
                // in the loop header.
                for(x[d] = -1; x[d] < 10;)
                {
                    var n = 0;

                    for(x[v] = 0; x[v] < 10; x[v]++)
                    {
                        for(x[u] = 0; x[u] < 10; x[u]++, n++)
                        {
                            var solid0 = false;
                            // At x[d] = -1 there is no near block, and at x[d] = 9 no far block is
                            // read (checked below), so the outside of the border counts as empty.
                            if(x[d] >= 0)
                            {
                                var block0 = chunk.GetBlock(x[0], x[1], x[2], false, true);

                                if(block0.type != EBlockType.None && block0.blockData.hasMeshCollider)
                                {
                                    solid0 = true;
                                }
                            }

                            var solid1 = false;
                            if(x[d] < 9)
                            {
                                var block1 = chunk.GetBlock(x[0] + q[0], x[1] + q[1], x[2] + q[2], false, true);

                                if(block1.type != EBlockType.None && block1.blockData.hasMeshCollider)
                                {
                                    solid1 = true;
                                }
                            }

                            // 1 means the near block is solid and the far one is not, -1 means the
                            // reverse, and 0 means no face because both sides match.
                            if(solid0 == solid1)
                            {
                                mask[n] = 0;
                            }
                            else if(solid0)
                            {
                                mask[n] = 1;
                            }
                            else
                            {
                                mask[n] = -1;
                            }
                        }
                    }

                    // The plane now lies between layers x[d]-1 and x[d]; the quads below are
                    // placed there.
                    x[d]++;
                    n = 0;

                    for(var j = 0; j < 10; ++j)
                    {
                        for(var i = 0; i < 10;)
                        {
                            var c = mask[n];

                            // This test is true for each of -1, 0 and 1, so runs of zeros are
                            // merged too, but they emit no face.
                            if(c > -3)
                            {
                                // Compute width
                                var w = 1;

                                // Grows the rectangle along u while the cells match: a row 1,1,1,0
                                // scanned from i = 0 gives w = 3.
                                while(c == mask[n + w] && i + w < 10)
                                {
                                    ++w;
                                }

                                // Compute height
                                var breakHeight = false;
                                var h = 1;

                                // Grows along v one row at a time and stops at the first row where
                                // any of the w cells differs. If the next row is also 1,1,1 and
                                // the row after it differs, h = 2, so one quad covers six cells.
                                for(; j + h < 10; h++)
                                {
                                    for(var k = 0; k < w; ++k)
                                    {
                                        if(c != mask[n + k + h * 10])
                                        {
                                            breakHeight = true;

                                            break;
                                        }
                                    }

                                    if(breakHeight)
                                    {
                                        break;
                                    }
                                }

                                var flipped = false;
                                x[u] = i;
                                x[v] = j;

                                du[0] = 0;
                                du[1] = 0;
                                du[2] = 0;

                                dv[0] = 0;
                                dv[1] = 0;
                                dv[2] = 0;

                                // Both branches set the same extents; a negative value only marks
                                // the face as pointing the other way.
                                if(c > -1)
                                {
                                    du[u] = w;
                                    dv[v] = h;
                                }
                                else
                                {
                                    flipped = true;
                                    c = -c;
                                    du[u] = w;
                                    dv[v] = h;
                                }

                                // Blocks are centred on integer coordinates, so cell edges sit
                                // half a unit below them. The four corners go around the w by h
                                // rectangle, first along u and then along v.
                                var v1 = new Vector3(x[0] - 0.5f, x[1] - 0.5f, x[2] - 0.5f);
                                var v2 = new Vector3(x[0] - 0.5f + du[0], x[1] + du[1] - 0.5f, x[2] + du[2] - 0.5f);
                                var v3 = new Vector3(x[0] - 0.5f + du[0] + dv[0], x[1] + du[1] + dv[1] - 0.5f, x[2] + du[2] + dv[2] - 0.5f);
                                var v4 = new Vector3(x[0] - 0.5f + dv[0], x[1] + dv[1] - 0.5f, x[2] + dv[2] - 0.5f);

                                // Runs of zeros reach here with c = 0 and add nothing.
                                if(c > 0 && !flipped)
                                {
                                    pMeshData.AddFace(v1, v2, v3, v4, true, false, false);
                                }

                                // The reversed vertex order flips the winding so the face points
                                // toward the empty side. The flags make the quad collider-only,
                                // with no render geometry.
                                if(flipped)
                                {
                                    pMeshData.AddFace(v4, v3, v2, v1, true, false, false);
                                }

                                // Zero-out mask
                                for(var row = 0; row < h; ++row)
                                {
                                    for(var column = 0; column < w; column++)
                                    {
                                        mask[n + column + row * 10] = 0;
                                    }
                                }

                                // Skips past the rectangle. The cells it covered on later rows
                                // were zeroed just above, so they are not emitted a second time.
                                i += w;
                                n += w;
                            }
                            else
                            {
                                i++;
                                n++;
                            }
                        }
                    }
                }
            }
        }
    }
}
