/*
 * Checks how a point cloud turns source meshes into points for each scatter type, and how bounds,
 * colliders, tags, spacing and a replica cap remove points, reading counts back from points,
 * delClose and delExtra. The Cloud helper zeroes spacing and random offset so results depend only
 * on the mesh and the option under test.
 */
using System.Linq;
using ScatterSystem;
using UnityEngine;
using Xunit;

public class ScatterTests
{
    public ScatterTests()
    {
        Host.Clear();
    }

    static PointCloud Cloud(Mesh mesh, PointCloud.ScatterType type)
    {
        PointCloud cloud = new GameObject("Cloud").AddComponent<PointCloud>();
        cloud.sources.Add(TestMeshes.Source(mesh));
        // Bounds of 22 × 10 × 22 just enclose the grids used here, which span -10 to 10.
        cloud.bounds = new Bounds(Vector3.zero, new Vector3(22, 10, 22));
        cloud.scatterType = type;
        cloud.minSpace = 0;
        cloud.offsetRandom = 0;
        return cloud;
    }

    [Fact]
    public void EachScatterTypeCoversTheMesh()
    {
        Mesh mesh = TestMeshes.Grid(3, 3, 10, v => new Color((v.x + 10) / 20, 0, 0, 1));
        // Counts are indexed by the scatter type's integer value: 9 vertices, 8 triangles from 2 ×
        // 2 cells, 16 array points and 8 surface points.
        int[] expected = { 9, 8, 16, 8 };
        foreach (PointCloud.ScatterType type in new[] { PointCloud.ScatterType.Vertices, PointCloud.ScatterType.Tris, PointCloud.ScatterType.Array, PointCloud.ScatterType.Surface })
        {
            PointCloud cloud = Cloud(mesh, type);
            cloud.CalculatePoints();
            Assert.Equal(expected[(int)type], cloud.points.Count);
            Assert.Equal(cloud.points.Count, cloud.allCount);
            foreach (Point p in cloud.points)
            {
                Assert.Equal(0, p.position.y, 4);
                Assert.True(Vector3.Dot(p.normal.normalized, Vector3.up) > 0.999f);
                Assert.Equal((p.position.x + 10) / 20, p.color.r, 3);
            }
        }
        PointCloud array = Cloud(mesh, PointCloud.ScatterType.Array);
        array.CalculatePoints();
        // Array points fall in four columns 5 apart, from -8.5 to 6.5.
        Assert.Equal(new[] { -8.5f, -3.5f, 1.5f, 6.5f }, array.points.Select(p => p.position.x).Distinct().OrderBy(x => x));
    }

    [Fact]
    public void SameSeedGivesSameCloudAndNoSourceLeavesItEmpty()
    {
        PointCloud cloud = Cloud(TestMeshes.Grid(3, 3, 10), PointCloud.ScatterType.Surface);
        cloud.CalculatePoints();
        Vector3[] first = cloud.points.Select(p => p.position).ToArray();
        cloud.CalculatePoints();
        Assert.Equal(first, cloud.points.Select(p => p.position).ToArray());

        // Clearing the sources still recalculates and leaves the cloud empty.
        cloud.sources.Clear();
        cloud.recalculated = false;
        cloud.CalculatePoints();
        Assert.Empty(cloud.points);
        Assert.True(cloud.recalculated);
    }

    [Fact]
    public void BoundsAreExclusiveAndTrianglesBelowATenthOfTheCircleGetNoPoint()
    {
        PointCloud cloud = Cloud(TestMeshes.Grid(3, 3, 10), PointCloud.ScatterType.Vertices);
        // Keeping x from -11 to 0 retains only the column at -10, so vertices lying on the upper
        // bound at x = 0 are dropped.
        cloud.bounds.SetMinMax(new Vector3(-11, -1, -11), new Vector3(0, 1, 11));
        cloud.CalculatePoints();
        Assert.Equal(3, cloud.points.Count);
        Assert.All(cloud.points, p => Assert.Equal(-10, p.position.x));

        cloud.scatterType = PointCloud.ScatterType.Surface;
        cloud.bounds = new Bounds(Vector3.zero, new Vector3(22, 10, 22));
        // With averageSpacing 30, no triangle of area 50 from the 10-spaced grid receives a point.
        cloud.averageSpacing = 30;
        cloud.CalculatePoints();
        Assert.Empty(cloud.points);
    }

    [Fact]
    public void ColliderAvoidColliderAndTagFiltersRemovePoints()
    {
        PointCloud cloud = Cloud(TestMeshes.Grid(5, 5, 5), PointCloud.ScatterType.Vertices);
        MeshCollider area = new GameObject("Area").AddComponent<MeshCollider>();
        area.sharedMesh = Meshes.Box(new Vector3(12, 4, 12));
        area.convex = true;
        cloud.colliders.Add(area);
        cloud.CalculatePoints();
        // The 12-wide box covers x and z from -6 to 6, so the 3 × 3 vertices at -5, 0 and 5 stay
        // and the other 16 go to delClose; made non-convex, it keeps none.
        Assert.Equal(9, cloud.points.Count);
        Assert.Equal(16, cloud.delClose);

        area.convex = false;
        cloud.CalculatePoints();
        Assert.Empty(cloud.points);

        cloud.colliders.Clear();
        GameObject rock = new GameObject("Rock");
        rock.layer = 8;
        rock.AddComponent<MeshCollider>().sharedMesh = Meshes.Box(new Vector3(1, 1, 1));
        cloud.avoidingRadius = 1;
        cloud.CalculatePoints();
        Assert.Equal(25, cloud.points.Count);
        // The rock's collider is avoided only once its layer 8 is in collidersMask, which removes
        // the point at the origin.
        cloud.collidersMask = 1 << 8;
        cloud.CalculatePoints();
        Assert.Equal(24, cloud.points.Count);
        Assert.DoesNotContain(cloud.points, p => p.position == Vector3.zero);

        GameObject tree = new GameObject("Tree");
        tree.tag = "Tree";
        tree.transform.position = new Vector3(10, 0, 10);
        cloud.avoidTags = "Rock,Tree";
        cloud.avoidTagsRadius = 6;
        cloud.CalculatePoints();
        // The Tree at (10, 0, 10) with radius 6 removes (10, 10), (5, 10) and (10, 5) at distance
        // 5, while (5, 5) at about 7.07 stays; with the origin that is 4 in delClose and 21 left.
        Assert.Equal(21, cloud.points.Count);
        Assert.Equal(4, cloud.delClose);
    }

    [Fact]
    public void SpacingKeepsTheLaterPointAndTheCapSpreadsOrCutsTheTail()
    {
        PointCloud cloud = Cloud(TestMeshes.Grid(2, 1, 1), PointCloud.ScatterType.Vertices);
        // The two vertices lie 1 apart at -0.5 and 0.5, so minSpace 2 keeps only the later one at
        // 0.5.
        cloud.minSpace = 2;
        cloud.CalculatePoints();
        Assert.Single(cloud.points);
        Assert.Equal(0.5f, cloud.points[0].position.x);

        cloud = Cloud(TestMeshes.Grid(25, 10, 0.5f), PointCloud.ScatterType.Vertices);
        Vector3[] all = TestMeshes.Grid(25, 10, 0.5f).vertices;
        cloud.maxReplicas = 200;
        cloud.CalculatePoints();
        Assert.Equal(200, cloud.points.Count);
        // 250 vertices capped at 200 drop 50; kept points start at all[1] and point 4 is all[6],
        // so the drop is spread across the list, while a cap of 100 keeps exactly the first 100
        // and drops 150.
        Assert.Equal(50, cloud.delExtra);
        Assert.Equal(0, cloud.delClose);
        Assert.Equal(all[1], cloud.points[0].position);
        Assert.Equal(all[6], cloud.points[4].position);

        cloud.maxReplicas = 100;
        cloud.CalculatePoints();
        Assert.Equal(all.Take(100), cloud.points.Select(p => p.position));
        Assert.Equal(150, cloud.delExtra);

        cloud.ClearPoints();
        Assert.Empty(cloud.points);
    }

    [Fact]
    public void GizmosDrawEachPointAndTheBounds()
    {
        PointCloud cloud = Cloud(TestMeshes.Grid(2, 2, 1), PointCloud.ScatterType.Vertices);
        cloud.CalculatePoints();
        Gizmos.Drawn.Clear();
        cloud.DrawGizmos();
        // Each of the 4 points adds 5 gizmo calls and the bounds add one wire cube drawn last; the
        // first entry's b is the first vertex raised by 1.
        Assert.Equal(4 * 5 + 1, Gizmos.Drawn.Count);
        Assert.Equal(new Vector3(-0.5f, 1, -0.5f), Gizmos.Drawn[0].b);
        Assert.Equal("WireCube", Gizmos.Drawn.Last().kind);
    }
}
