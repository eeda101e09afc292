/*
 * Static geometry helpers for the scatter code: triangle area, combined mesh bounds of a prefab
 * hierarchy, and a random point on a triangle.
 */
using System;
using System.Linq;
using UnityEngine;

public static class ToolsHelper
{

    /// <summary>
    /// Half the length of the cross product of two edges; corners (0,0,0), (2,0,0) and (0,0,2) give
    /// 2.
    /// </summary>
    public static float GetTrisArea(ref Vector3[] vrt)
    {
        return (Vector3.Cross(vrt[0]-vrt[1],vrt[0]-vrt[2])).magnitude * 0.5f;
    }
    /// <summary>
    /// Unions the sharedMesh bounds of every MeshFilter in the object and its children, each in its
    /// own mesh space with no transforms applied; with no MeshFilter the result is a zero-size box
    /// at the origin.
    /// </summary>
    public static Bounds GetBoundHierarhy(GameObject go)
    {
        Bounds res = new Bounds();
        var meshFilters = go.GetComponentsInChildren<MeshFilter>().ToList();
        Bounds currentBounds = new Bounds();
        if (meshFilters != null && meshFilters.Count > 0)
        {
            res = meshFilters[0].sharedMesh.bounds;
            foreach(MeshFilter meshFilter in meshFilters.Skip(1))
            {
                currentBounds = meshFilter.sharedMesh.bounds;

                res.SetMinMax ( new Vector3
                                (
                                    Mathf.Min(res.min.x, currentBounds.min.x),
                                    Mathf.Min(res.min.y, currentBounds.min.y),
                                    Mathf.Min(res.min.z, currentBounds.min.z)
                                ),
                                new Vector3
                                (
                                    Mathf.Max(res.max.x, currentBounds.max.x),
                                    Mathf.Max(res.max.y, currentBounds.max.y),
                                    Mathf.Max(res.max.z, currentBounds.max.z)
                                )
                              );
            }


        }
        return res;
    }

    /// <summary>
    /// Same two-lerp sampling as SurfaceScatter, with one pair of Random values shared by position,
    /// colour and weight.
    /// </summary>
    public static void GetRandomPositionOnTris(ref Vector3[] vrt, ref Color[] clr, ref float[] wht, ref Vector3 pos, ref Color color, ref float weight)
    {
        float ranX = UnityEngine.Random.value;
        float ranZ = UnityEngine.Random.value;
        pos = Vector3.Lerp(vrt[0], vrt[1], ranX);
        pos = Vector3.Lerp(pos, vrt[2], ranZ);
        color = Color.Lerp(clr[0], clr[1], ranX);
        color = Color.Lerp(color, clr[2], ranZ);
        weight = Mathf.Lerp(wht[0], wht[1], ranX);
        weight = Mathf.Lerp(weight, wht[2], ranZ);
    }
}
