/*
 * Builds test geometry: Grid makes a flat grid mesh on the XZ plane, centred on the origin, with
 * upward normals and per-vertex colours, and Source wraps a mesh in a new GameObject with a
 * MeshFilter. The assembly attribute makes xUnit run tests one at a time, as the helpers share
 * static state such as Host and Application.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestMeshes
{
    public static Mesh Grid(int columns, int rows, float cell, Func<Vector3, Color> color = null)
    {
        Vector3[] vertices = new Vector3[columns * rows];
        Vector3[] normals = new Vector3[vertices.Length];
        Color[] colors = new Color[vertices.Length];
        for (int z = 0; z < rows; z++)
            for (int x = 0; x < columns; x++)
            {
                // Centring example: 3 columns with cell 2 give x values -2, 0 and 2.
                Vector3 v = new Vector3((x - (columns - 1) / 2f) * cell, 0, (z - (rows - 1) / 2f) * cell);
                vertices[z * columns + x] = v;
                normals[z * columns + x] = Vector3.up;
                // Without a callback every vertex is white; otherwise the callback gets the vertex
                // position.
                colors[z * columns + x] = color == null ? Color.white : color(v);
            }
        // Each cell adds two triangles of three indices each, so a 3 by 3 grid has 4 cells and 24
        // indices; a single row or column yields none.
        int[] triangles = new int[(columns - 1) * (rows - 1) * 6];
        int t = 0;
        for (int z = 0; z < rows - 1; z++)
            for (int x = 0; x < columns - 1; x++)
            {
                int a = z * columns + x, b = a + columns;
                // a is a cell's corner and b the vertex one row up; the two triangles wind
                // clockwise when seen from above, facing the same way as the normals.
                foreach (int i in new[] { a, b, b + 1, a, b + 1, a + 1 }) triangles[t++] = i;
            }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.colors = colors;
        // Triangles are assigned last because Unity checks their indices against the vertex count
        // already set.
        mesh.triangles = triangles;
        return mesh;
    }

    public static GameObject Source(Mesh mesh, string name = "Source")
    {
        GameObject go = new GameObject(name);
        // sharedMesh attaches the given mesh itself rather than an instance copy.
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        return go;
    }
}
