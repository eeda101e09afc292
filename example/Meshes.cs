/*
 * Builds meshes in code. BumpyGrid lays a square grid over a sine-cosine height field, with
 * normals from central differences and a green tint that follows height. Box gives an eight-corner
 * box around the origin.
 */
using System;
using UnityEngine;

public static class Meshes
{
    static float Height(float x, float z)
    {
        // The amplitude of 3 keeps heights between -3 and 3.
        return 3 * (float)(Math.Sin(x / 9) * Math.Cos(z / 7));
    }

    public static Mesh BumpyGrid(int cells, float size)
    {
        int row = cells + 1;
        Vector3[] vertices = new Vector3[row * row];
        Vector3[] normals = new Vector3[row * row];
        Color[] colors = new Color[row * row];
        int[] triangles = new int[cells * cells * 6];
        for (int z = 0; z < row; z++)
            for (int x = 0; x < row; x++)
            {
                // Positions run from -size/2 to size/2. With 24 cells over 120, x = 0 maps to -60
                // and x = 24 maps to 60.
                float px = x * size / cells - size / 2, pz = z * size / cells - size / 2;
                // Central differences over ±0.01 estimate the slopes along x and z.
                float dx = (Height(px + 0.01f, pz) - Height(px - 0.01f, pz)) / 0.02f;
                float dz = (Height(px, pz + 0.01f) - Height(px, pz - 0.01f)) / 0.02f;
                vertices[z * row + x] = new Vector3(px, Height(px, pz), pz);
                // The normal (-dx, 1, -dz) points straight up where the ground is flat.
                normals[z * row + x] = new Vector3(-dx, 1, -dz).normalized;
                // Because height stays within ±3, green stays between 0 and 1.
                colors[z * row + x] = new Color(0.2f, 0.5f + Height(px, pz) / 6, 0.1f, 1);
            }
        int t = 0;
        for (int z = 0; z < cells; z++)
            for (int x = 0; x < cells; x++)
            {
                // a is the corner, b is one row up, c is diagonal and d is the next column. Each
                // cell gets two triangles.
                int a = z * row + x, b = a + row, c = b + 1, d = a + 1;
                foreach (int i in new[] { a, b, c, a, c, d }) triangles[t++] = i;
            }
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.colors = colors;
        mesh.triangles = triangles;
        return mesh;
    }

    public static Mesh Box(Vector3 size)
    {
        Vector3 h = size / 2;
        Vector3[] vertices = new Vector3[8];
        for (int i = 0; i < 8; i++)
            vertices[i] = new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
        Mesh mesh = new Mesh();
        mesh.vertices = vertices;
        // There are 36 indices, making two triangles on each of the six faces.
        mesh.triangles = new[] { 0, 2, 3, 0, 3, 1, 4, 5, 7, 4, 7, 6, 0, 4, 6, 0, 6, 2, 1, 3, 7, 1, 7, 5, 0, 1, 5, 0, 5, 4, 2, 6, 7, 2, 7, 3 };
        return mesh;
    }
}
