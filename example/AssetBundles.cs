/*
 * Runs the asset-bundle scene from start to end. Run writes two zip files into a fresh temp folder
 * laid out as root/Version/platform and serves that root with BundleServer. It builds the loader
 * through Load, sends ServerApproved and then steps frames in Wait until the loader reports
 * Loaded. Pack writes each zip, and Bundle fills one AssetBundleData by field name. Both feed the
 * loader's "bundles" array.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using RENRELOR;
using UnityEngine;

/// <summary>
/// Two asset bundles on a local asset server: the loader downloads them once the server list
/// approves the server, and the game reads an asset from one.
/// </summary>
public static class AssetBundles
{
    public const uint Version = 3;

    public static void Run()
    {
        Host.Clear();
        // The "N" format gives 32 hex digits with no dashes, so each run gets its own folder name.
        string root = Path.Combine(Path.GetTempPath(), "bundles-" + Guid.NewGuid().ToString("N"));
        // BundleServer maps request paths onto root, so these files are served at
        // /3/<platform>/<name>.bundle.
        string folder = Path.Combine(root, Version.ToString(), Application.platform.ToString());
        // The 600 KB of sound data is stored uncompressed, so the server sends sounds.bundle in at
        // least five 128 KB writes (600 / 128 = 4.7).
        Pack(Path.Combine(folder, "sounds.bundle"), "assets/_assetbundles/sounds/shot.txt", "Boom!", 600 * 1024);
        Pack(Path.Combine(folder, "effects.bundle"), "assets/_assetbundles/effects/smoke.txt", "Grey smoke");
        using (BundleServer server = new BundleServer(root))
        {
            AssetBundlesLoader loader = Load(server.Url);
            loader.AddSubscriber(new Printer("Loader"));
            Host.Step(0.1f);
            loader.Reaction(Message.ServerApproved);
            // Wait returns after Loaded turns true or after 500 polls, whichever comes first.
            Wait(loader);
            Console.WriteLine("Server was asked for {0}", string.Join(", ", server.Requested));
            Console.WriteLine("Debug overlay: {0}", string.Join(", ", PSYGUI.DebugLines));
            Console.WriteLine("UI shows {0}; sounds/Shot reads '{1}'", StaticType.UI.Instance<UI>().Window,
                loader.Get<TextAsset>(AssetBundleType.Sounds, "Sounds/Shot").text);
        }
    }

    public static AssetBundlesLoader Load(string url)
    {
        GameObject services = new GameObject("Services");
        services.AddComponent<UI>();
        Host.Add<DevelopmentData>(services, "debugOn", true);
        return Host.Add<AssetBundlesLoader>(new GameObject("AssetBundlesLoader"), "url", url, "bundleVersion", Version,
            "bundles", new[] { Bundle(AssetBundleType.Sounds, "sounds.bundle"), Bundle(AssetBundleType.Effects, "effects.bundle") });
    }

    public static void Wait(AssetBundlesLoader loader)
    {
        // There are at most 500 polls, each stepping 0.02 s of game time and sleeping 5 ms of real
        // time. The sleep gives the server's background task time to send its chunks.
        for (int i = 0; i < 500 && !loader.Loaded; i++)
        {
            Host.Step(0.02f);
            Thread.Sleep(5);
        }
        // This final step runs whether the loop ended on Loaded or on the 500-poll limit.
        Host.Step(0.02f);
    }

    /// <summary>
    /// Makes a bundle with one text asset, and as many bytes of sound data as asked.
    /// </summary>
    public static void Pack(string file, string entry, string text, int soundBytes = 0)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
        {
            // The writer is disposed before the next entry is created, because a ZipArchive in
            // Create mode allows only one open entry stream at a time.
            using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry).Open())) writer.Write(text);
            // Returning inside the using block still disposes the archive, so a text-only bundle
            // is complete.
            if (soundBytes == 0) return;
            byte[] sound = new byte[soundBytes];
            // A fixed seed of 1 gives the same sound bytes on every run.
            new System.Random(1).NextBytes(sound);
            // The data goes into a sibling entry, for example shot.txt becomes shot.bytes.
            // NoCompression keeps the entry's stored size equal to soundBytes.
            using (Stream stream = zip.CreateEntry(Path.ChangeExtension(entry, ".bytes"), CompressionLevel.NoCompression).Open()) stream.Write(sound, 0, sound.Length);
        }
    }

    static AssetBundleData Bundle(AssetBundleType type, string path)
    {
        AssetBundleData data = new AssetBundleData();
        // Host.Set writes each field by name, so these strings must match AssetBundleData's field
        // names.
        Host.Set(data, "type", type);
        Host.Set(data, "path", path);
        Host.Set(data, "extension", ".txt");
        Host.Set(data, "version", 1u);
        return data;
    }
}
