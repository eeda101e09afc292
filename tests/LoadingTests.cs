/*
 * Exercises bundle loading against a local BundleServer rooted in a per-test temp folder, with a
 * Recorder collecting the loader's messages, and checks the launch retention counter with its
 * single analytics event. The constructor resets the host and data path and packs one served
 * bundle; Approve drives each loader through approval and waits until it finishes.
 */
using System;
using System.IO;
using System.Linq;
using RENRELOR;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    readonly string root = Path.Combine(Path.GetTempPath(), "bundle-tests", Guid.NewGuid().ToString("N"));
    readonly Recorder events = new Recorder();

    public LoadingTests()
    {
        Host.Clear();
        Application.persistentDataPath = Path.Combine(root, "data");
        // Served files sit under version and platform folders, which is why every request below
        // starts with /3/LinuxPlayer.
        string folder = Path.Combine(root, "server", AssetBundles.Version.ToString(), Application.platform.ToString());
        AssetBundles.Pack(Path.Combine(folder, "sounds.bundle"), "assets/_assetbundles/sounds/shot.txt", "Boom!", 600 * 1024);
    }

    AssetBundlesLoader Approve(BundleServer server)
    {
        AssetBundlesLoader loader = AssetBundles.Load(server.Url);
        loader.AddSubscriber(events);
        // One host step runs before the ServerApproved message arrives, and Wait then blocks until
        // loading ends, so the assertions see the finished state.
        Host.Step(0.1f);
        loader.Reaction(Message.ServerApproved);
        AssetBundles.Wait(loader);
        return loader;
    }

    [Fact]
    public void BundlesAreDownloadedWithProgressAndAFailureStillCompletes()
    {
        using (BundleServer server = new BundleServer(Path.Combine(root, "server")))
        {
            AssetBundlesLoader loader = Approve(server);
            // effects.bundle is requested though only sounds.bundle was packed, and the loader is
            // still expected to report Loaded with an empty effects lookup.
            Assert.Equal(new[] { "/3/LinuxPlayer/sounds.bundle", "/3/LinuxPlayer/effects.bundle" }, server.Requested);
            Assert.Equal(PSYWindow.Loader, StaticType.UI.Instance<UI>().Window);
            // Per-file progress events carry a string first; their values must rise and end
            // between 0.01 and 0.5, while the very last event is (true, 1f).
            float[] progress = events.Of(Message.PreLoading).Where(p => p[0] is string).Select(p => (float)p[1]).ToArray();
            Assert.True(progress.Length > 1);
            Assert.Equal(progress.OrderBy(p => p), progress);
            Assert.InRange(progress.Last(), 0.01f, 0.5f);
            Assert.Equal(new object[] { true, 1f }, events.Of(Message.PreLoading).Last());
            Assert.True(loader.Loaded);
            // "Sounds/SHOT" finds the asset stored as assets/_assetbundles/sounds/shot.txt, so
            // lookups ignore case, the folder prefix and the extension.
            Assert.Equal("Boom!", loader.Get<TextAsset>(AssetBundleType.Sounds, "Sounds/SHOT").text);
            Assert.Null(loader.Get<TextAsset>(AssetBundleType.Sounds, "sounds/missing"));
            Assert.Null(loader.Get<TextAsset>(AssetBundleType.Effects, "effects/smoke"));
        }
    }

    [Fact]
    public void ALocalFileSkipsTheDownload()
    {
        // A bundle already present under the persistent data folder is used as is, leaving only
        // sounds.bundle to fetch.
        AssetBundles.Pack(Path.Combine(root, "data", "assetbundles", "effects.bundle"), "assets/_assetbundles/effects/smoke.txt", "Grey");
        using (BundleServer server = new BundleServer(Path.Combine(root, "server")))
        {
            AssetBundlesLoader loader = Approve(server);
            Assert.Equal(new[] { "/3/LinuxPlayer/sounds.bundle" }, server.Requested);
            Assert.Equal("Grey", loader.Get<TextAsset>(AssetBundleType.Effects, "effects/smoke").text);
        }
    }

    [Fact]
    public void TheRetentionEventGoesOnceFromTheThirdLaunchAboveLevelFour()
    {
        int before = AppsFlyer.Events.Count;
        // Launch three sits at level 4, and with later launches also qualifying, exactly one
        // expected event shows it is sent only once.
        int[] levels = { 5, 5, 4, 5, 5 };
        foreach (int level in levels)
        {
            Host.Clear();
            GameObject services = new GameObject("Services");
            services.AddComponent<Profile>().LevelCalculator.Level = level;
            ProfileInfo.playerId = 77;
            services.AddComponent<AppsFlyerImpl>();
            services.AddComponent<Analytics>();
            Host.Step(0.1f);
        }
        // Retension counts every launch, including the one at level 4.
        Assert.Equal(5, PlayerPrefs.GetInt("Retension"));
        var sent = AppsFlyer.Events.Skip(before).Single();
        Assert.Equal("af_purchase", sent.Key);
        Assert.Equal("77", sent.Value["player_id"]);
    }
}
