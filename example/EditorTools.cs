/*
 * Runs the editor tools in the order a designer would. A bumpy ground, a convex box area, a rock
 * on layer 8 and a "Tree"-tagged object are built first. PointCloud scatters over the ground once
 * for each ScatterType, then again with the area collider, layer mask, tree avoidance and a cap of
 * 60. Replicator takes that cloud and two prefabs and runs SourcesModified, DefinePrototypes,
 * Randomize, VisibilityBlend and PlacingClones in that order. Gizmos.Drawn is cleared before each
 * DrawGizmos, so each count covers one object.
 */
using System;
using System.Linq;
using ScatterSystem;
using UnityEngine;

/// <summary>
/// The level designer's part: builds a bumpy ground, scatters points over it and replicates two
/// prototypes on them, pressing the tools' buttons in the editor's order.
/// </summary>
public static class EditorTools
{
    public static void Run()
    {
        GameObject ground = new GameObject("Ground");
        // 24 cells across 120 units give 5-unit spacing and 25 × 25 = 625 vertices.
        ground.AddComponent<MeshFilter>().sharedMesh = Meshes.BumpyGrid(24, 120);

        GameObject area = new GameObject("Area");
        MeshCollider areaCollider = area.AddComponent<MeshCollider>();
        areaCollider.sharedMesh = Meshes.Box(new Vector3(80, 40, 80));
        // The area's mesh collider is marked convex.
        areaCollider.convex = true;

        GameObject rock = new GameObject("Rock");
        // Layer 8 matches collidersMask 1 << 8 = 256 set below.
        rock.layer = 8;
        rock.transform.position = new Vector3(15, 0, 15);
        rock.AddComponent<MeshCollider>().sharedMesh = Meshes.Box(new Vector3(8, 8, 8));

        GameObject tree = new GameObject("Tree");
        tree.tag = "Tree";
        tree.transform.position = new Vector3(-20, 0, -20);

        PointCloud cloud = new GameObject("Cloud").AddComponent<PointCloud>();
        cloud.sources.Add(ground);
        // The bounds are centered on the origin and cover ±55 on x and z and ±20 on y. The ground
        // spans ±60.
        cloud.bounds = new Bounds(Vector3.zero, new Vector3(110, 40, 110));
        cloud.averageSpacing = 6;
        cloud.minSpace = 2;
        cloud.randomSeed = 3;
        foreach (PointCloud.ScatterType type in Enum.GetValues(typeof(PointCloud.ScatterType)))
        {
            cloud.scatterType = type;
            // Each pass recalculates the points with the same seed and spacing, and only the
            // scatter type changes.
            cloud.CalculatePoints();
            Console.WriteLine("Scatter {0}: {1} points, {2} removed as close", type, cloud.points.Count, cloud.delClose);
        }

        cloud.colliders.Add(areaCollider);
        cloud.collidersMask = 1 << 8;
        cloud.avoidingRadius = 3;
        // The tree at (-20, 0, -20) is the object these tag settings avoid, within a radius of 10.
        cloud.avoidTags = "Tree";
        cloud.avoidTagsRadius = 10;
        cloud.maxReplicas = 60;
        cloud.CalculatePoints();
        Console.WriteLine("Filtered Surface scatter: {0} of {1} kept, {2} removed by the filters, {3} over the cap",
            cloud.points.Count, cloud.allCount, cloud.delClose, cloud.delExtra);
        foreach (Point p in cloud.points.Take(3))
            Console.WriteLine("  point {0} normal {1} colour {2}", p.position, p.normal, p.color);
        // The list is cleared so the count covers only this cloud's shapes.
        Gizmos.Drawn.Clear();
        cloud.DrawGizmos();
        Console.WriteLine("Cloud gizmos: {0} shapes", Gizmos.Drawn.Count);

        Replicator replicator = new GameObject("Replicator").AddComponent<Replicator>();
        replicator.placingTo = new GameObject("Placed").transform;
        replicator.rndParams = new RandomParams();
        replicator.rndParams.minScale = new Vector3(0.8f, 0.8f, 0.8f);
        replicator.rndParams.maxScale = new Vector3(1.5f, 1.5f, 1.5f);
        replicator.rndParams.uniformScale = true;
        replicator.randomSeed = 11;
        replicator.vcBlend = new Color(1, 0.5f, 1, 1.1f);
        replicator.slope = 0.9f;
        replicator.selfClouds.Add(cloud);
        // Bush has weight 300, and Stone keeps the default weight.
        replicator.prototypes.Add(new Prototype(Prefab("Bush", new Vector3(2, 1, 2))) { weight = 300 });
        replicator.prototypes.Add(new Prototype(Prefab("Stone", new Vector3(1, 1, 1))));
        replicator.SourcesModified();
        replicator.DefinePrototypes();
        replicator.Randomize();
        replicator.VisibilityBlend();
        replicator.PlacingClones();
        Console.WriteLine("Replicas: {0}, hidden {1}, placed clones {2}", replicator.replicas.Count, replicator.hidden, replicator.placingTo.childCount);
        foreach (Replica r in replicator.replicas.Where(r => r.clone != null).Take(3))
            Console.WriteLine("  {0} at {1} rotation {2} scale {3}", r.clone.name, r.clone.transform.position, r.clone.transform.rotation, r.clone.transform.localScale);
        Gizmos.Drawn.Clear();
        replicator.DrawGizmos();
        Console.WriteLine("Replicator gizmos: {0} shapes", Gizmos.Drawn.Count);
    }

    static GameObject Prefab(string name, Vector3 size)
    {
        GameObject prefab = new GameObject(name);
        // At y = -1000 the prefab lies far below the ground (heights -3 to 3) and outside the
        // cloud's y range of ±20.
        prefab.transform.position = new Vector3(0, -1000, 0);
        prefab.AddComponent<MeshFilter>().sharedMesh = Meshes.Box(size);
        return prefab;
    }
}
