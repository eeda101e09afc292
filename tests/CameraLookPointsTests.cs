/*
 * Checks that each of the six CameraLookPoints properties returns the object set into its own
 * serialized field, and that the component added with no fields gives null.
 */
using System.Linq;
using RENRELOR;
using Xunit;

public class CameraLookPointsTests
{
    [Fact]
    public void EachPointReadsItsOwnSerializedField()
    {
        UnityEngine.Host.Clear();
        string[] names = { "engine", "cannon", "reloader", "armor", "tracks", "decal" };
        // Builds name and value pairs that Host.Add assigns to the fields of those names. Each
        // CamLookPoint's object is named after its field, so each property can be matched by name.
        object[] fields = names.SelectMany(n => new object[] { n, new UnityEngine.GameObject(n).AddComponent<CamLookPoint>() }).ToArray();
        CameraLookPoints points = UnityEngine.Host.Add<CameraLookPoints>(new UnityEngine.GameObject("Tank"), fields);
        Assert.Equal(names, new[] { points.Engine, points.Cannon, points.Reloader, points.Armor, points.Tracks, points.Decal }.Select(p => p.name));
        Assert.Null(new UnityEngine.GameObject("Bare").AddComponent<CameraLookPoints>().Decal);
    }
}
