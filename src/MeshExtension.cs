/*
 * Builds and rearranges Unity meshes. The nested Vertices buffer holds the per-vertex attributes.
 * GetSubmesh and MakeUVTile use it to copy only the vertices that their triangles reference, and
 * to append new ones. CombineMeshes groups renderer submeshes by material and merges each group
 * into one mesh. ReorganiseCombinedMeshesUV2 gives every merged instance its own square of a
 * shared UV2 grid, and the per-material meshes are combined again with one submesh per material.
 * The CreateMesh overloads build standalone meshes shaped like a sphere collider or a box
 * collider.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public static class MeshExtension
{
    /// <summary>
    /// Growable per-vertex attribute store. Positions are always present. Each other channel stays
    /// null until it is filled from a mesh or receives its first added value, and AssignTo writes
    /// only non-null channels to the target.
    /// </summary>
    public class Vertices
    {
        private List<Vector3> m_Vertex;

        private List<Vector2> m_UV1;
        private List<Vector2> m_UV2;
        private List<Vector2> m_UV3;
        private List<Vector2> m_UV4;

        private List<Vector3> m_Normals;
        private List<Vector4> m_Tangents;
        private List<Color32> m_Colors;

        private List<BoneWeight> m_BoneWeights;

        /// <summary>
        /// Starts with an empty position list and every other channel null, ready to be filled
        /// through Add or the AddX methods.
        /// </summary>
        public Vertices()
        {
            m_Vertex = new List<Vector3>();
        }

        /// <summary>
        /// Copies every channel of the mesh. CreateList turns an absent or zero-length array into
        /// null, so hasX reports false for channels the mesh does not carry.
        /// </summary>
        public Vertices(Mesh aMesh)
        {
            m_Vertex = CreateList(aMesh.vertices);

            m_UV1 = CreateList(aMesh.uv);
            m_UV2 = CreateList(aMesh.uv2);
            m_UV3 = CreateList(aMesh.uv3);
            m_UV4 = CreateList(aMesh.uv4);

            m_Normals = CreateList(aMesh.normals);
            m_Tangents = CreateList(aMesh.tangents);
            m_Colors = CreateList(aMesh.colors32);
            m_BoneWeights = CreateList(aMesh.boneWeights);
        }

        public int Count { get { return m_Vertex.Count; } }

        public Vector3 vertex(int index)
        {
            return m_Vertex[index];
        }

        /// <summary>
        /// Maps channel 0..3 to the four UV lists. Any other channel yields a fresh empty list, and
        /// a null channel is returned as null.
        /// </summary>
        private List<Vector2> GetUV(int channel)
        {
            switch (channel)
            {
                case 0:
                    return m_UV1;
                case 1:
                    return m_UV2;
                case 2:
                    return m_UV3;
                case 3:
                    return m_UV4;
            }
            return new List<Vector2>();
        }

        /// <summary>
        /// Checks hasUVs first so that a null or out-of-range channel returns 0 instead of
        /// dereferencing null.
        /// </summary>
        public int uvCount(int channel)
        {
            if (!hasUVs(channel))
                return 0;
            return GetUV(channel).Count;
        }

        public Vector2 uv(int channel, int index)
        {
            return GetUV(channel)[index];
        }

        public Vector3 normal(int index)
        {
            return m_Normals[index];
        }

        public Vector4 tangent(int index)
        {
            return m_Tangents[index];
        }

        public Color32 color(int index)
        {
            return m_Colors[index];
        }

        public BoneWeight boneWeight(int index)
        {
            return m_BoneWeights[index];
        }

        public bool hasNormals()
        {
            return m_Normals != null;
        }

        public bool hasTangents()
        {
            return m_Tangents != null;
        }

        public bool hasColors()
        {
            return m_Colors != null;
        }

        public bool hasBoneWeights()
        {
            return m_BoneWeights != null;
        }

        public bool hasUVs(int channel)
        {
            switch (channel)
            {
                case 0:
                    return m_UV1 != null;
                case 1:
                    return m_UV2 != null;
                case 2:
                    return m_UV3 != null;
                case 3:
                    return m_UV4 != null;
            }
            return false;
        }

        public void AddBoneWeight(BoneWeight aSource)
        {
            Copy(ref m_BoneWeights, aSource);
        }

        public void AddColor(Color32 aSource)
        {
            Copy(ref m_Colors, aSource);
        }

        public void AddTangent(Vector4 aSource)
        {
            Copy(ref m_Tangents, aSource);
        }

        public void AddNormal(Vector3 aSource)
        {
            Copy(ref m_Normals, aSource);
        }

        public void AddVertex(Vector3 aSource)
        {
            Copy(ref m_Vertex, aSource);
        }

        /// <summary>
        /// Channels outside 0..3 fall through the switch, and the value is silently dropped.
        /// </summary>
        public void AddUV(Vector2 aSource, int aChannel)
        {
            switch (aChannel)
            {
                case 0:
                    Copy(ref m_UV1, aSource);
                    break;
                case 1:
                    Copy(ref m_UV2, aSource);
                    break;
                case 2:
                    Copy(ref m_UV3, aSource);
                    break;
                case 3:
                    Copy(ref m_UV4, aSource);
                    break;
            }
        }

        /// <summary>
        /// Appends vertex aIndex of aOther and returns its new position, which is the position
        /// count before the append. Each channel is copied only when aOther has it, and Copy
        /// creates the destination list on first use. For example, with 4 vertices already stored,
        /// Add returns 4.
        /// </summary>
        public int Add(Vertices aOther, int aIndex)
        {
            int index = m_Vertex.Count;
            Copy(ref m_Vertex, aOther.m_Vertex, aIndex);
            Copy(ref m_UV1, aOther.m_UV1, aIndex);
            Copy(ref m_UV2, aOther.m_UV2, aIndex);
            Copy(ref m_UV3, aOther.m_UV3, aIndex);
            Copy(ref m_UV4, aOther.m_UV4, aIndex);
            Copy(ref m_Normals, aOther.m_Normals, aIndex);
            Copy(ref m_Tangents, aOther.m_Tangents, aIndex);
            Copy(ref m_Colors, aOther.m_Colors, aIndex);
            Copy(ref m_BoneWeights, aOther.m_BoneWeights, aIndex);
            return index;
        }

        /// <summary>
        /// Positions are written unconditionally. Bone weights go through the array property, while
        /// the other channels use the list-based setters.
        /// </summary>
        public void AssignTo(Mesh aTarget)
        {
            aTarget.SetVertices(m_Vertex);
            if (m_UV1 != null)
                aTarget.SetUVs(0, m_UV1);
            if (m_UV2 != null)
                aTarget.SetUVs(1, m_UV2);
            if (m_UV3 != null)
                aTarget.SetUVs(2, m_UV3);
            if (m_UV4 != null)
                aTarget.SetUVs(3, m_UV4);
            if (m_Normals != null)
                aTarget.SetNormals(m_Normals);
            if (m_Tangents != null)
                aTarget.SetTangents(m_Tangents);
            if (m_Colors != null)
                aTarget.SetColors(m_Colors);
            if (m_BoneWeights != null)
                aTarget.boneWeights = m_BoneWeights.ToArray();
        }

        /// <summary>
        /// Null and empty arrays both become null, which the has-checks and AssignTo treat as a
        /// missing channel.
        /// </summary>
        private List<T> CreateList<T>(T[] aSource)
        {
            if (aSource == null || aSource.Length == 0)
                return null;
            return new List<T>(aSource);
        }

        /// <summary>
        /// Lazily creates the destination list, so a channel comes into existence on its first
        /// added value.
        /// </summary>
        private void Copy<T>(ref List<T> aDest, T aSource)
        {
            if (aDest == null)
                aDest = new List<T>();
            aDest.Add(aSource);
        }

        /// <summary>
        /// A null source channel is skipped entirely, so the destination channel stays null when no
        /// source ever carried it.
        /// </summary>
        private void Copy<T>(ref List<T> aDest, List<T> aSource, int aIndex)
        {
            if (aSource == null)
                return;
            if (aDest == null)
                aDest = new List<T>();
            aDest.Add(aSource[aIndex]);
        }
    }

    /// <summary>
    /// Array counterpart of Vertices.GetUV for a mesh. Indices outside 0..3 yield an empty array.
    /// </summary>
    private static Vector2[] GetUV(this Mesh i_Mesh, int i_Index)
    {
        switch (i_Index)
        {
            case 0:
                return i_Mesh.uv;
            case 1:
                return i_Mesh.uv2;
            case 2:
                return i_Mesh.uv3;
            case 3:
                return i_Mesh.uv4;
        }
        return new Vector2[0];
    }

    /// <summary>
    /// Sets bit k when UV k of the triangle lies outside [0,1] on either axis. For example, UVs
    /// (0.5,0.5), (1.2,0.3) and (0.1,-0.4) give 0b110 = 6, and all three outside give 7.
    /// </summary>
    private static int GetOutOfRangeUVBitmask(Vector2[] i_UnclippedUVs)
    {
        int bitmask = 0;
        for (int UVIndex = 0; UVIndex < 3; UVIndex++)
        {
            var uv = i_UnclippedUVs[UVIndex];
            if (uv.x < 0 || uv.x > 1 || uv.y < 0 || uv.y > 1)
            {
                bitmask |= (1 << UVIndex);
            }
        }
        return bitmask;
    }

    /// <summary>
    /// Clips the UVs of a mesh to the end of a grid of tile textures
    /// </summary>
    /// <param name="uvIndex">Which UV set will act as the UV of this tile texture map</param>
    public static Mesh MakeUVTile(this Mesh mesh, int uvIndex = 0)
    {
        // Source vertex data is read through this buffer, while finalVertices collects the output
        // and triangleVerticeIndices its index list, three entries per emitted triangle.
        var outMesh = new MeshExtension.Vertices(mesh);
        var originalUVs = mesh.GetUV(uvIndex);
        var triangles = mesh.triangles;
        // Vertices


        var finalVertices = new MeshExtension.Vertices();
        // Output triangle list; each entry indexes into finalVertices.
        var triangleVerticeIndices = new List<int>();

        // Four half-planes that bound the unit square [0,1] x [0,1] in UV space. ClipUV cuts each
        // triangle against them.
        var uvClipPlanes = new ClipPlane[] {
            new ClipPlane(Vector2.up, 1)    ,
            new ClipPlane(Vector2.right, 1) ,
            new ClipPlane(Vector2.left, 0)  ,
            new ClipPlane(Vector2.down, 0)  ,
        };

        // Lets source vertices that are kept unclipped be shared between output triangles.
        // Vertices created by clipping are never entered here, so each one is appended anew.
        var existingVerticeIndices = new Dictionary<int, int>(); // <Index of vertice in inputMesh.vertices, index of vertex in finalVertices>
        for (int triIndex = 0; triIndex < triangles.Length; triIndex += 3)
        {

            // Cache vars
            var triangleIndices = new int[] { triangles[triIndex], triangles[triIndex + 1], triangles[triIndex + 2] };
            // Reads the chosen UV channel by source vertex index. The mesh must carry that
            // channel, or the lookup fails.
            var unclippedUVs = new[] { originalUVs[triangleIndices[0]], originalUVs[triangleIndices[1]], originalUVs[triangleIndices[2]] };

            // Handle non-clipped triangles
            var uvBitmask = GetOutOfRangeUVBitmask(unclippedUVs);
            // Triangle lies wholly inside the unit square, so its three source vertices are copied
            // through the dedupe map and nothing is clipped.
            if (uvBitmask == 0)
            {
                for (int index = 0; index < 3; index++)
                {
                    // First look to see if we have an existing vertice
                    if (existingVerticeIndices.TryGetValue(triangleIndices[index], out int newVertexIndex))
                    {
                        triangleVerticeIndices.Add(newVertexIndex);
                    }
                    else
                    {
                        // Add new vertice
                        triangleVerticeIndices.Add(finalVertices.Count);
                        existingVerticeIndices.Add(triangleIndices[index], finalVertices.Count);
                        finalVertices.Add(outMesh, triangleIndices[index]);
                    }
                }
                continue;
            }
            // Compose list of vertices for triangle
            var uvVertices = new ClipPlane.Vertice[]
            {
                new ClipPlane.Vertice(outMesh, triangleIndices[0]),
                new ClipPlane.Vertice(outMesh, triangleIndices[1]),
                new ClipPlane.Vertice(outMesh, triangleIndices[2]),
            };

            // Handle half overlapping cases
            bool clippedInPlace = uvBitmask < 7;
            if (uvBitmask < 7)
            {
                // The loop stops at the first in-range vertex and then breaks, so the clip below
                // runs once per triangle whatever the vertex order.
                for (int index = 0; index < 3; index++)
                {
                    if (index.isLayerInMask(uvBitmask))
                    {
                        continue;
                    }

                    // Returns the triangle's polygon after cutting it against the four planes,
                    // from 0 to several corners.
                    var clippedVertices = ClipPlane.ClipUV(uvVertices, uvClipPlanes, uvIndex);
                    // Fan triangulation from corner 0. A polygon with n corners yields n-2
                    // triangles; for example, a pentagon gives (0,1,2), (0,2,3) and (0,3,4).
                    for (int triClipIndex = 0; triClipIndex < clippedVertices.Count - 2; triClipIndex++)
                    {
                        for (int inc = 0; inc < 3; inc++)
                        {
                            int indexA = inc != 0 ? triClipIndex + inc : 0;
                            // A clipped corner that matches one of the original three Vertice
                            // entries is mapped back to its source index so the dedupe map can
                            // reuse it. A corner created by a cut gets -1 and is always appended.
                            int existingVertice = Array.IndexOf(uvVertices, clippedVertices[indexA]);

                            if (existingVertice >= 0)
                            {
                                // First look to see if we have an existing vertice
                                if (existingVerticeIndices.TryGetValue(triangleIndices[existingVertice], out int newVertexIndex))
                                {
                                    triangleVerticeIndices.Add(newVertexIndex);
                                }
                                else
                                {
                                    // Add new vertice
                                    triangleVerticeIndices.Add(finalVertices.Count);
                                    existingVerticeIndices.Add(triangleIndices[existingVertice], finalVertices.Count);
                                    clippedVertices[indexA].AddTo(ref finalVertices, outMesh);
                                }
                            }
                            else
                            {
                                // Add new vertice
                                triangleVerticeIndices.Add(finalVertices.Count);
                                clippedVertices[indexA].AddTo(ref finalVertices, outMesh);
                            }
                        }
                    }
                    break;
                }
            }

            // Handle Overlapping cases
            for (int index = 0; index < 3; index++)
            {
                // Each out-of-range vertex in turn becomes the anchor for shifting the whole
                // triangle by whole tiles back toward the unit square.
                if (!index.isLayerInMask(uvBitmask))
                {
                    continue;
                }
                var uv = unclippedUVs[index];
                // Get roundings of uv
                var xRange = Mathf.CeilToInt(Mathf.Abs(uv.x)) + 1;
                var yRange = Mathf.CeilToInt(Mathf.Abs(uv.y)) + 1;
                if (uv.x < 0)
                    xRange++;
                if (uv.y < 0)
                    yRange++;
                // Moves in the direction opposite the coordinate's sign, so every step brings the
                // anchor UV closer to [0,1].
                var xSign = -Mathf.Sign(uv.x);
                var ySign = -Mathf.Sign(uv.y);

                for (int rangeY = 0; rangeY < yRange; rangeY++)
                {
                    for (int rangeX = 0; rangeX < xRange; rangeX++)
                    {
                        // The zero offset was already clipped above for partly inside triangles,
                        // so it is skipped to avoid emitting the same piece twice.
                        if (rangeX == 0 && rangeY == 0 && clippedInPlace)
                            continue;
                        // Apply offset on UV
                        var offset = new Vector2(rangeX * xSign, rangeY * ySign);
                        // Shifts all three corners by the same offset, keeping the triangle's
                        // shape in UV space. These Vertice objects are reused across offsets, so
                        // their UVs are overwritten each time.
                        uvVertices[0].SetUV(unclippedUVs[0] + offset, uvIndex);
                        uvVertices[1].SetUV(unclippedUVs[1] + offset, uvIndex);
                        uvVertices[2].SetUV(unclippedUVs[2] + offset, uvIndex);

                        // Look if more triangles vertices are in bounds
                        for (int index2 = index + 1; index2 < 3; index2++)
                        {
                            if (!index2.isLayerInMask(uvBitmask))
                            {
                                continue;
                            }
                            var uv2 = uvVertices[index2].uv[uvIndex];
                            if (uv2.x < 0 || uv2.x > 1 || uv2.y < 0 || uv2.y > 1)
                            {
                                // Not in bounds
                                continue;
                            }
                            // In bounds: remove mask from based off of this
                            uvBitmask &= ~(1 << index2);
                        }
                        var clippedVertices = ClipPlane.ClipUV(uvVertices, uvClipPlanes, uvIndex);
                        // The shifted triangle may miss the unit square altogether, in which case
                        // nothing is emitted for this offset.
                        if (clippedVertices.Count == 0)
                            continue;
                        // Same fan triangulation and source-vertex reuse as the in-place clip
                        // above, applied to this shifted copy.
                        for (int triClipIndex = 0; triClipIndex < clippedVertices.Count - 2; triClipIndex++)
                        {
                            for (int inc = 0; inc < 3; inc++)
                            {
                                int indexA = inc != 0 ? triClipIndex + inc : 0;
                                int existingVertice = Array.IndexOf(uvVertices, clippedVertices[indexA]);

                                if (existingVertice >= 0)
                                {
                                    // First look to see if we have an existing vertice
                                    if (existingVerticeIndices.TryGetValue(triangleIndices[existingVertice], out int newVertexIndex))
                                    {
                                        triangleVerticeIndices.Add(newVertexIndex);
                                    }
                                    else
                                    {
                                        // Add new vertice
                                        triangleVerticeIndices.Add(finalVertices.Count);
                                        existingVerticeIndices.Add(triangleIndices[existingVertice], finalVertices.Count);
                                        clippedVertices[indexA].AddTo(ref finalVertices, outMesh);
                                    }
                                }
                                else
                                {
                                    // Add new vertice
                                    triangleVerticeIndices.Add(finalVertices.Count);
                                    clippedVertices[indexA].AddTo(ref finalVertices, outMesh);
                                }
                            }
                        }
                    }
                }
            }
        }
        var finalMesh = new Mesh();
        // All accumulated vertices and the index list become one new mesh with a single submesh.
        finalVertices.AssignTo(finalMesh);
        finalMesh.triangles = triangleVerticeIndices.ToArray();
        return finalMesh;
    }


    /// <summary>
    /// Copies one submesh into a standalone mesh holding only the vertices its triangles use. An
    /// out-of-range index returns null, and CombineMeshes skips that submesh.
    /// </summary>
    public static Mesh GetSubmesh(this Mesh aMesh, int aSubMeshIndex)
    {
        if (aSubMeshIndex < 0 || aSubMeshIndex >= aMesh.subMeshCount)
            return null;
        int[] indices = aMesh.GetTriangles(aSubMeshIndex);
        var src = new MeshExtension.Vertices(aMesh);
        var dst = new MeshExtension.Vertices();
        // Maps each source vertex index to its position in dst, so every shared vertex is copied
        // once. For example, indices [5,7,5] become [0,1,0] with two copied vertices.
        var newVertices = new Dictionary<int, int>();
        int[] newIndices = new int[indices.Length];
        for (int i = 0; i < indices.Length; i++)
        {
            int idx = indices[i];
            int newIdx;
            if (!newVertices.TryGetValue(idx, out newIdx))
            {
                newIdx = dst.Add(src, idx);
                newVertices.Add(idx, newIdx);
            }
            newIndices[i] = newIdx;
        }
        var bakeMesh = new Mesh();
        dst.AssignTo(bakeMesh);
        bakeMesh.triangles = newIndices;
        return (bakeMesh);
    }

    /// <summary>
    /// Walks the renderers from last to first and collects their shared materials without
    /// duplicates, in the order they are first met on that reverse walk.
    /// </summary>
    static List<Material> GetMaterials(this MeshRenderer[] i_Meshes)
    {
        var materials = new List<Material>();
        for (var i3 = i_Meshes.Length - 1; i3 >= 0; --i3)
        {
            var r = i_Meshes[i3];

            var shared = r.sharedMaterials;
            foreach (var material in shared)
            {
                if (!materials.Contains(material))
                    materials.Add(material);
            }
        }
        return materials;
    }

    /// <summary>
    /// Copies every channel except uv2, then writes a new uv2. The new values are the source UVs
    /// normalized into a unit square and then scaled by i_Scale and offset by i_Coordinates. The
    /// mesh's uv2 is the source, falling back to uv when uv2 is empty. With neither, uv2 is left
    /// unset.
    /// </summary>
    static Mesh ScaleOffsetUV2(this Mesh i_InputMesh, Vector2 i_Coordinates, float i_Scale)
    {
        var newMesh = new Mesh();
        var originalMesh = i_InputMesh;
        newMesh.vertices = originalMesh.vertices;
        newMesh.triangles = originalMesh.triangles;
        newMesh.uv = originalMesh.uv;
        newMesh.uv3 = originalMesh.uv3;
        newMesh.uv4 = originalMesh.uv4;
        newMesh.normals = originalMesh.normals;
        newMesh.tangents = originalMesh.tangents;
        newMesh.colors32 = originalMesh.colors32;
        newMesh.boneWeights = originalMesh.boneWeights;

        var originalUV = originalMesh.uv2;
        if (originalUV.Length == 0)
            originalUV = originalMesh.uv;
        if (originalUV.Length == 0)
            return newMesh;

        // Bounding box of the source UVs. Dividing by the larger side keeps the aspect ratio. For
        // example, x in 2..6 and y in 1..3 gives maxDist 4, and (6,3) maps to (1,0.5).
        var minU = originalUV.Min(l => l.x);
        var maxU = originalUV.Max(l => l.x);
        var minV = originalUV.Min(l => l.y);
        var maxV = originalUV.Max(l => l.y);
        var distU = maxU - minU;
        var distV = maxV - minV;
        var maxDist = Mathf.Max(distU, distV);


        var offsetStart = new Vector2(minU, minV);
        for (int i = 0; i < originalUV.Length; i++)
        {
            // Writes the normalized value back into the array element through a ref, so the loop
            // below reads the normalized coordinates.
            ref Vector2 uv = ref originalUV[i];
            uv = originalUV[i] - offsetStart;
            uv.x /= maxDist;
            uv.y /= maxDist;
        }

        var newScales = new Vector2[originalUV.Length];
        for (int i = 0; i < originalUV.Length; i++)
        {
            var uvCoords = originalUV[i];
            // With scale 0.484 and offset (0.008,0.008), the normalized (1,0.5) becomes
            // (0.492,0.25).
            var sc = uvCoords * i_Scale + i_Coordinates;
            newScales[i] = sc;
        }



        newMesh.uv2 = newScales;
        return newMesh;
    }

    /// <summary>
    /// Estimates the world-space surface area of the mesh's bounding box. Each column length of the
    /// transform matrix is that axis's scale factor, which scales the local bounds size, and the
    /// result is 2(xy+yz+xz). For example, unit bounds under a uniform scale of 2 give 2(4+4+4) =
    /// 24.
    /// </summary>
    private static float GetLightmapScaleIndice(this CombineInstance i_CombineInstance)
    {
        var mat = i_CombineInstance.transform;
        var dir = new Vector3(mat.GetColumn(0).magnitude, mat.GetColumn(1).magnitude, mat.GetColumn(2).magnitude);
        var size = i_CombineInstance.mesh.bounds.size;
        size.x *= dir.x;
        size.y *= dir.y;
        size.z *= dir.z;
        var combinedScale = size.x * size.y * 2 + size.y * size.z * 2 + size.x * size.z * 2;
        return combinedScale;
    }

    /// <summary>
    /// Packs the instances into a square grid in UV2, giving each a block whose side grows with the
    /// square root of its area estimate. Each mesh's UV2 is then rewritten to fill its block inset
    /// by i_UVPadding. The returned array keeps the input order, so submesh order after combining
    /// matches the caller's list.
    /// </summary>
    public static CombineInstance[] ReorganiseCombinedMeshesUV2(List<CombineInstance> i_CombineInstance, float i_UVPadding = 0.008f)
    {
        if (i_CombineInstance.Count == 0)
        {
            return i_CombineInstance.ToArray();
        }

        // bigIndice is the square root of the smallest area, so the smallest instance takes a 1x1
        // cell and larger ones a proportionally wider block. smallIndice is the square root of the
        // largest area.
        var bigIndice = Mathf.Sqrt(i_CombineInstance.Min(combineInstance => combineInstance.GetLightmapScaleIndice()));
        var smallIndice = Mathf.Sqrt(i_CombineInstance.Max(combineInstance => combineInstance.GetLightmapScaleIndice()));

        // get number of uv squares.
        var uvSquaresExpected = 0;
        // Total cells needed. For example, areas 6 and 24 give sides 2.449 and 4.899, so ceil 1
        // and ceil 2, and 1 + 4 = 5 cells.
        foreach (var instance in i_CombineInstance)
        {
            var indice = Mathf.Sqrt(instance.GetLightmapScaleIndice());
            var uvsTakenSide = Mathf.CeilToInt(indice / bigIndice);
            uvSquaresExpected += (int)Mathf.Pow(uvsTakenSide, 2);
        }
        var squaresForSmallest = Mathf.CeilToInt(smallIndice / bigIndice);

        // Find nearest matching in powers of two.
        var nearestPowOf2 = squaresForSmallest;
        // Starts from the block side of the largest instance and doubles until the grid side
        // covers sqrt of the cell count. With the example above it starts at 2; ceil(sqrt 5) = 3,
        // so the side becomes 4, a 4x4 grid.
        for (; nearestPowOf2 < Mathf.CeilToInt(Mathf.Sqrt(uvSquaresExpected)); nearestPowOf2 *= 2)
        {

        }

        // Occupied cell indices, stored row-major as y * side + x.
        var mask = new HashSet<int>();
        var meshesSortedDesc = i_CombineInstance.ToArray();
        // Largest instances are placed first, which leaves the small ones to fill the remaining
        // gaps.
        System.Array.Sort(meshesSortedDesc, (i1, i2) => i2.GetLightmapScaleIndice().CompareTo(i1.GetLightmapScaleIndice()));
        var newInstances = new CombineInstance[i_CombineInstance.Count];
        foreach (var instance in meshesSortedDesc)
        {
            var indice = Mathf.Sqrt(instance.GetLightmapScaleIndice());
            // The block side here is rounded to nearest, while the cell count above used the
            // ceiling. For the 4.899 instance this gives round(2.0) = 2, so a 2x2 block.
            var uvsTakenSide = Mathf.RoundToInt(indice / bigIndice);
            Vector2 uv = Vector2.zero;
            bool foundSpot = false;
            // Look for open spot.
            for (int j = 0; j < nearestPowOf2 && !foundSpot; j++)
            {
                for (int i = 0; i < nearestPowOf2; i++)
                {
                    var indexStart = j * nearestPowOf2 + i;
                    if (mask.Contains(indexStart))
                        continue;


                    // Well, make sure we could possibly fit
                    var maxX = i + uvsTakenSide;
                    var maxY = j + uvsTakenSide;
                    if (maxX > nearestPowOf2 || maxY > nearestPowOf2)
                        continue;

                    // We can. Great, let's make sure there's enough space free for it
                    bool fits = true;
                    for (int subY = j; subY < maxY && fits; subY++)
                    {
                        for (int subX = i; subX < maxX; subX++)
                        {
                            var checkIndex = subY * nearestPowOf2 + subX;
                            if (mask.Contains(checkIndex))
                            {
                                fits = false;
                                break;
                            }
                        }
                    }
                    if (!fits)
                        continue;

                    // Yep we fit. Mask the locations.
                    for (int subY = j; subY < maxY; subY++)
                    {
                        for (int subX = i; subX < maxX; subX++)
                        {
                            var checkIndex = subY * nearestPowOf2 + subX;
                            mask.Add(checkIndex);
                        }
                    }
                    uv = new Vector2(i, j);
                    foundSpot = true;
                    break;
                }
            }
            if (!foundSpot)
                Debug.LogError("Failed to find a spot for UV2!");
            // Turns the grid cell into a UV offset and the block side into a scale, each inset by
            // the padding. For example, a 2x2 block at (0,0) in a 4x4 grid gets offset
            // (0.008,0.008) and scale 0.5 - 0.016 = 0.484.
            var uX = (uv.x / nearestPowOf2) + i_UVPadding;
            var uY = (uv.y / nearestPowOf2) + i_UVPadding;
            float newPerSide = (float)uvsTakenSide / (float)nearestPowOf2 - 2 * i_UVPadding;
            var newMesh = instance.mesh.ScaleOffsetUV2(new Vector2(uX, uY), newPerSide);
            // Writes the result back at the instance's original position, so the output order
            // matches the input.
            var listIndex = i_CombineInstance.IndexOf(instance);
            newInstances[listIndex].mesh = newMesh;
            newInstances[listIndex].transform = instance.transform;
            newInstances[listIndex].subMeshIndex = instance.subMeshIndex;
        }

        return newInstances;
    }

    /// <summary>
    /// List form that forwards to the array overload, passing the parent transform explicitly.
    /// </summary>
    public static Mesh CombineMeshes(this List<MeshRenderer> i_MeshRenderer, out Material[] o_Materials, Transform i_Parent, float i_UVDistance = 0.008f)
    {
        return CombineMeshes(i_MeshRenderer.ToArray(), out o_Materials, i_Parent, i_UVDistance);
    }

    /// <summary>
    /// Builds one mesh per material from every renderer submesh that uses it, each with a packed
    /// UV2. These per-material meshes are then combined into a mesh with one submesh per material,
    /// returned with the matching material order in o_Materials.
    /// </summary>
    public static Mesh CombineMeshes(this MeshRenderer[] i_MeshRenderer, out Material[] o_Materials, Transform i_Parent = null, float i_UVDistance = 0.008f)
    {
        // First get the amount of materials we are working with and create a materials list
        var materials = i_MeshRenderer.GetMaterials();

        // Materials that ended up with no usable submesh. They are removed from the output so that
        // o_Materials lines up with the submeshes of the combined mesh.
        var finalMaterials = new HashSet<Material>();
        var materialMeshes = new List<Mesh>();

        // materials.Count is read on every pass, so a material appended inside the loop is also
        // visited.
        for (int i = 0; i < materials.Count; i++)
        {
            // Combine instances
            var instances = new List<CombineInstance>(); // Use this to store the instances we could not create new meshes out of
            foreach (MeshRenderer meshRender in i_MeshRenderer)
            {
                if (meshRender == null)
                    continue;
                MeshFilter filter = meshRender.GetComponent<MeshFilter>();
                if (filter == null || filter.sharedMesh == null)
                {
                    continue;
                }
                var mesh = filter.sharedMesh;
                            
               
                // When the filter carries this vertex color stream component, its colors are
                // written onto the shared mesh before extraction, so the submesh copies them.
                JBooth.VertexPainterPro.VertexInstanceStream vps = filter.GetComponent<JBooth.VertexPainterPro.VertexInstanceStream>();

                if (vps)
                {
                    mesh.colors = vps.colors;
                }
                var materialsCount = meshRender.sharedMaterials;
                for (int materialId = 0; materialId < materialsCount.Length; materialId++)
                {
                    if (materialsCount[materialId] != materials[i])
                    {
                        // Not the same material
                        // Check if we haven't yet binded this material though
                        if (!materials.Contains(materialsCount[materialId]))
                        {
                            materials.Add(materialsCount[materialId]);
                        }
                        continue;
                    }


                    // Get a sub mesh
                    var subMesh = mesh.GetSubmesh(materialId);
                    if (subMesh == null)
                        continue;

                    
                    var instance = new CombineInstance();
                    instance.mesh = subMesh;
                    // Each piece gets a matrix from the filter's transform relative to i_Parent,
                    // placing all pieces in one common space.
                    instance.transform = filter.transform.GetTRSMatrix(i_Parent);
                    instance.subMeshIndex = 0;
                    instances.Add(instance);
                }
            }

            if (instances.Count == 0)
            {
                finalMaterials.Add(materials[i]);
                continue;
            }
            var newInstances = ReorganiseCombinedMeshesUV2(instances, i_UVDistance);
            var materialMesh = new Mesh();
            // True merges all pieces of this material into a single submesh.
            materialMesh.CombineMeshes(newInstances, true);
            materialMeshes.Add(materialMesh);
        }



        //// Dispose of materials
        for (int i = materials.Count - 1; i >= 0; i--)
        {
            if (finalMaterials.Contains(materials[i]))
                materials.RemoveAt(i);
        }
        o_Materials = materials.ToArray();

        var finalInstances = new List<CombineInstance>();

        foreach (var instance in materialMeshes)
        {
            var newInstance = new CombineInstance();
            newInstance.mesh = instance;
            newInstance.subMeshIndex = 0;
            newInstance.transform = Matrix4x4.identity;
            finalInstances.Add(newInstance);
        }


        var combinedMesh = new Mesh();
        // Each per-material mesh is repacked into its own region of UV2, then combined with false
        // so each stays a separate submesh in materials order.
        combinedMesh.CombineMeshes(ReorganiseCombinedMeshesUV2(finalInstances, i_UVDistance), false);
        return combinedMesh;
    }

    /// <summary>
    /// Builds a sphere with an octahedron with a density equal to the subdivisions given in arguments
    /// </summary>
    public static Mesh CreateMesh(this SphereCollider sphereCollider, int subdivision = 3)
    {
        // The sphere is built around the origin with the collider's radius and then moved by the
        // collider's center. The transform's scale is not applied.
        Mesh mesh = OctahedronSphereCreator.Create(subdivision, sphereCollider.radius);

        var vertices = mesh.vertices;
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            vertices[i] += sphereCollider.center;
        }
        mesh.vertices = vertices;

        return mesh;
    }

    /// <summary>
    /// Builds a box with six faces covering ths size of the box collider
    /// </summary>
    public static Mesh CreateMesh(this BoxCollider boxCollider)
    {
        //values
        Vector3 dimensions = boxCollider.size * 0.5f;

        //triangles data
        Vector3[] vertices = new Vector3[24];
        // 24 vertices, four per face, so each face carries its own flat normal instead of sharing
        // corner normals.
        int[] triangles = new int[36];

        //temps data
        Vector3[] normals = new Vector3[24];
        //2 edges for each faces

        for (int i = 0; i < 6; i++)
        {
            // Each face uses two triangles over its four corners, (0,2,1) and (0,3,2). For face 1
            // that is (4,6,5) and (4,7,6).
            int trianglesIndex = i * 6;
            int vertexIndex = i * 4;

            triangles[trianglesIndex] = vertexIndex;
            triangles[trianglesIndex + 1] = vertexIndex + 2;
            triangles[trianglesIndex + 2] = vertexIndex + 1;
            triangles[trianglesIndex + 3] = vertexIndex;
            triangles[trianglesIndex + 4] = vertexIndex + 3;
            triangles[trianglesIndex + 5] = vertexIndex + 2;
        }

        //back
        vertices[0] = new Vector3(-dimensions.x, -dimensions.y, -dimensions.z);
        vertices[1] = new Vector3(dimensions.x, -dimensions.y, -dimensions.z);
        vertices[2] = new Vector3(dimensions.x, dimensions.y, -dimensions.z);
        vertices[3] = new Vector3(-dimensions.x, dimensions.y, -dimensions.z);
        normals[0] = normals[1] = normals[2] = normals[3] = Vector3.back;


        //front
        vertices[4] = new Vector3(dimensions.x, -dimensions.y, dimensions.z);
        vertices[5] = new Vector3(-dimensions.x, -dimensions.y, dimensions.z);
        vertices[6] = new Vector3(-dimensions.x, dimensions.y, dimensions.z);
        vertices[7] = new Vector3(dimensions.x, dimensions.y, dimensions.z);
        normals[4] = normals[5] = normals[6] = normals[7] = Vector3.forward;

        //left
        vertices[8] = new Vector3(-dimensions.x, -dimensions.y, dimensions.z);
        vertices[9] = new Vector3(-dimensions.x, -dimensions.y, -dimensions.z);
        vertices[10] = new Vector3(-dimensions.x, dimensions.y, -dimensions.z);
        vertices[11] = new Vector3(-dimensions.x, dimensions.y, dimensions.z);
        normals[8] = normals[9] = normals[10] = normals[11] = Vector3.left;

        //Right
        vertices[12] = new Vector3(dimensions.x, -dimensions.y, -dimensions.z);
        vertices[13] = new Vector3(dimensions.x, -dimensions.y, dimensions.z);
        vertices[14] = new Vector3(dimensions.x, dimensions.y, dimensions.z);
        vertices[15] = new Vector3(dimensions.x, dimensions.y, -dimensions.z);
        normals[12] = normals[13] = normals[14] = normals[15] = Vector3.right;

        //top
        vertices[16] = new Vector3(-dimensions.x, dimensions.y, -dimensions.z);
        vertices[17] = new Vector3(dimensions.x, dimensions.y, -dimensions.z);
        vertices[18] = new Vector3(dimensions.x, dimensions.y, dimensions.z);
        vertices[19] = new Vector3(-dimensions.x, dimensions.y, dimensions.z);
        normals[16] = normals[17] = normals[18] = normals[19] = Vector3.up;

        //bot
        vertices[20] = new Vector3(dimensions.x, -dimensions.y, -dimensions.z);
        vertices[21] = new Vector3(-dimensions.x, -dimensions.y, -dimensions.z);
        vertices[22] = new Vector3(-dimensions.x, -dimensions.y, dimensions.z);
        vertices[23] = new Vector3(dimensions.x, -dimensions.y, dimensions.z);
        normals[20] = normals[21] = normals[22] = normals[23] = Vector3.down;


        for (int i = 0; i < vertices.Length; i++)
        {
            // Shifts the box from the origin to the collider's center in local space.
            vertices[i] += boxCollider.center;
        }

        Mesh boxMesh = new Mesh()
        {
            vertices = vertices,
            triangles = triangles,
            normals = normals
        };

        return boxMesh;
    }

}
