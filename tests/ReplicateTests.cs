/*
 * Tests the replicator and its helpers on small generated clouds: the Replicator helper scatters
 * points at a grid mesh's vertices, adds a bush and a heavier stone prototype and calls
 * SourcesModified so replicas exist before each test adjusts them. The tests then run placement,
 * randomizing, prototype picking and visibility one step at a time and read the replicas back.
 */
using System.Linq;
using ScatterSystem;
using UnityEngine;
using Xunit;

public class ReplicateTests
{
    public ReplicateTests()
    {
        Host.Clear();
    }

    /// <summary>
    /// The child is offset 100 to the side, yet merged bounds come out as 2 for a unit bush and 6
    /// for the 3-unit stone, centred at zero, so only mesh sizes shape them.
    /// </summary>
    static GameObject Prefab(string name, Vector3 size)
    {
        GameObject prefab = TestMeshes.Source(Meshes.Box(size), name);
        GameObject child = TestMeshes.Source(Meshes.Box(size * 2), "Part");
        child.transform.SetParent(prefab.transform);
        child.transform.localPosition = new Vector3(100, 0, 0);
        return prefab;
    }

    static Replicator Replicator(int columns)
    {
        PointCloud cloud = new GameObject("Cloud").AddComponent<PointCloud>();
        // A grid with the given columns and two rows gives twice that many vertices, so 3 columns
        // make 6 replicas and 200 make 400.
        cloud.sources.Add(TestMeshes.Source(TestMeshes.Grid(columns, 2, 1)));
        cloud.minSpace = 0;
        cloud.scatterType = PointCloud.ScatterType.Vertices;
        cloud.CalculatePoints();
        Replicator replicator = new GameObject("Replicator").AddComponent<Replicator>();
        replicator.clouds.Add(cloud);
        replicator.rndParams = new RandomParams();
        replicator.placingTo = new GameObject("Placed").transform;
        replicator.prototypes.Add(new Prototype(Prefab("Bush", Vector3.one)));
        replicator.prototypes.Add(new Prototype(Prefab("Stone", Vector3.one * 3)) { weight = 300 });
        replicator.SourcesModified();
        return replicator;
    }

    [Fact]
    public void ClonesArePlacedPosedAndDeleted()
    {
        Replicator replicator = Replicator(3);
        // Fixing the offset range to (0, 1, 0) puts every clone exactly one unit above its
        // replica.
        replicator.rndParams.minPos = new Vector3(0, 1, 0);
        replicator.rndParams.maxPos = new Vector3(0, 1, 0);
        replicator.DefinePrototypes();
        // Replica 0 is hidden before placing, so it gets no clone and only five of the six
        // replicas appear under placingTo.
        replicator.replicas[0].visibility = false;
        replicator.PlacingClones();

        Assert.Equal(6, replicator.replicas.Count);
        Assert.Equal(5, replicator.placingTo.childCount);
        Assert.Null(replicator.replicas[0].clone);
        foreach (Replica r in replicator.replicas.Skip(1))
        {
            Assert.Same(replicator.placingTo, r.clone.transform.parent);
            Assert.Equal(replicator.prototypes[r.numPrototype].prefab.name + "(Clone)", r.clone.name);
            Assert.Equal(r.position + new Vector3(0, 1, 0), r.clone.transform.position);
            Assert.Equal(r.scale, r.clone.transform.localScale);
            Assert.Equal(1, r.clone.transform.childCount);
        }

        Replica moved = replicator.replicas[1];
        moved.position += new Vector3(5, 0, 0);
        // UpdateClones moves the existing clone to position plus posOffset.
        replicator.UpdateClones();
        Assert.Equal(moved.position + moved.posOffset, moved.clone.transform.position);

        GameObject clone = moved.clone;
        replicator.DeleteClones();
        Assert.Equal(0, replicator.placingTo.childCount);
        // A destroyed Unity object compares equal to null, which is how the removed clone is
        // detected.
        Assert.True(clone == null);
        Assert.All(replicator.replicas, r => Assert.Null(r.clone));
    }

    [Fact]
    public void SameSeedGivesTheSameOffsetsAndTheNormalAlignsTheUpAxis()
    {
        Replicator replicator = Replicator(3);
        replicator.rndParams.minPos = new Vector3(-1, -1, -1);
        replicator.rndParams.maxPos = new Vector3(1, 1, 1);
        replicator.rndParams.minScale = new Vector3(0.5f, 1, 2);
        replicator.rndParams.maxScale = new Vector3(2, 3, 4);
        // Seed 5 run twice gives identical offsets and scales, seed 6 changes them, and without
        // uniform scaling the axes differ.
        replicator.randomSeed = 5;
        replicator.Randomize();
        Vector3[] offsets = replicator.replicas.Select(r => r.posOffset).ToArray();
        Vector3[] scales = replicator.replicas.Select(r => r.scale).ToArray();
        replicator.Randomize();
        Assert.Equal(offsets, replicator.replicas.Select(r => r.posOffset));
        Assert.Equal(scales, replicator.replicas.Select(r => r.scale));
        Assert.Contains(scales, s => s.x != s.y);
        replicator.randomSeed = 6;
        replicator.Randomize();
        Assert.NotEqual(offsets, replicator.replicas.Select(r => r.posOffset));

        replicator.rndParams.uniformScale = true;
        replicator.rndParams.minRotation = replicator.rndParams.maxRotation = Vector3.zero;
        // With rotation ranges at zero, a normal pointing right turns the replica's up axis to the
        // right; normalBlend 0 ignores the normal and keeps up.
        replicator.replicas[0].normal = Vector3.right;
        replicator.Randomize();
        Assert.All(replicator.replicas, r => Assert.True(r.scale.x == r.scale.y && r.scale.y == r.scale.z));
        Assert.Equal(Vector3.right, replicator.replicas[0].rotationPost * Vector3.up);
        replicator.normalBlend = 0;
        replicator.Randomize();
        Assert.Equal(Vector3.up, replicator.replicas[0].rotationPost * Vector3.up);
    }

    [Fact]
    public void PrototypesArePickedByWeightWithTheirHierarchyBounds()
    {
        Replicator replicator = Replicator(200);
        UnityEngine.Random.InitState(1);
        replicator.DefinePrototypes();
        int stones = replicator.replicas.Count(r => r.numPrototype == 1);
        // With the random state fixed at 1, between 260 and 340 of the 400 replicas are expected
        // to pick the stone of weight 300.
        Assert.InRange(stones, 260, 340);
        Replica stone = replicator.replicas.First(r => r.numPrototype == 1);
        Assert.Equal(new Vector3(6, 6, 6), stone.bound.size);

        // A zero weight takes the stone out of the draw, leaving prototype 0 for every replica.
        replicator.prototypes[1].weight = 0;
        replicator.DefinePrototypes();
        Assert.All(replicator.replicas, r => Assert.Equal(0, r.numPrototype));
    }

    [Fact]
    public void VisibilityNeedsOneColourChannelAndTheSlope()
    {
        Replicator replicator = Replicator(2);
        replicator.vcBlend = new Color(0.5f, 0.5f, 0.5f, 2);
        // Replica 0 passes with one channel, green 0.6, above the 0.5 blend; replica 1 fails with
        // every channel at 0.4; replica 2 is hidden by its steep normal.
        replicator.replicas[0].color = new Color(0, 0.6f, 0, 1);
        replicator.replicas[1].color = new Color(0.4f, 0.4f, 0.4f, 1);
        replicator.replicas[2].normal = new Vector3(1, 0.1f, 0).normalized;
        replicator.VisibilityBlend();
        Assert.Equal(new[] { true, false, false, true }, replicator.replicas.Select(r => r.visibility));
        Assert.Equal(2, replicator.hidden);

        Gizmos.Drawn.Clear();
        replicator.DrawGizmos();
        // Two replicas stay visible and the expected count is written as 2 × 4 draw calls.
        Assert.Equal(2 * 4, Gizmos.Drawn.Count);
    }

    [Fact]
    public void ToolsHelperMeasuresTrianglesAndMergesMeshBounds()
    {
        Vector3[] tri = { Vector3.zero, new Vector3(4, 0, 0), new Vector3(0, 0, 3) };
        // Legs of 4 along x and 3 along z give an area of 4 × 3 / 2 = 6.
        Assert.Equal(6, ToolsHelper.GetTrisArea(ref tri), 4);

        Bounds merged = ToolsHelper.GetBoundHierarhy(Prefab("Bush", Vector3.one));
        Assert.Equal(Vector3.zero, merged.center);
        Assert.Equal(new Vector3(2, 2, 2), merged.size);
        Assert.Equal(Vector3.zero, ToolsHelper.GetBoundHierarhy(new GameObject("Empty")).size);

        Color[] colors = { new Color(0, 0, 0, 1), new Color(1, 0, 0, 1), new Color(0, 1, 0, 1) };
        float[] weights = { 0, 1, 2 };
        Vector3 pos = Vector3.zero;
        Color color = Color.white;
        float weight = 0;
        for (int i = 0; i < 20; i++)
        {
            ToolsHelper.GetRandomPositionOnTris(ref tri, ref colors, ref weights, ref pos, ref color, ref weight);
            // Each sample lies inside the triangle, x/4 + z/3 ≤ 1, and colour and weight share its
            // blend: red follows x/4 from the second vertex, weight adds x/4 × 1 and z/3 × 2.
            Assert.True(pos.x >= 0 && pos.z >= 0 && pos.x / 4 + pos.z / 3 <= 1.0001f);
            Assert.Equal(pos.x / 4, color.r, 4);
            Assert.Equal(pos.x / 4 + 2 * pos.z / 3, weight, 4);
        }
    }
}
