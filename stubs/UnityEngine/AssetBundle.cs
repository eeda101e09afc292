// Stand-in for Unity's AssetBundle: a zip archive whose entry names are the assets' paths.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> assets = new Dictionary<string, byte[]>();

        internal static AssetBundle FromBytes(byte[] bytes)
        {
            AssetBundle bundle = new AssetBundle();
            using (ZipArchive zip = new ZipArchive(new MemoryStream(bytes), ZipArchiveMode.Read))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    using (MemoryStream content = new MemoryStream())
                    {
                        entry.Open().CopyTo(content);
                        bundle.assets[entry.FullName] = content.ToArray();
                    }
                }
            }
            return bundle;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return File.Exists(path) ? FromBytes(File.ReadAllBytes(path)) : null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            byte[] bytes;
            if (!assets.TryGetValue(name, out bytes)) return null;
            // Only TextAssets are made, so another T gives null, unlike Unity.
            return new TextAsset(bytes) { name = Path.GetFileNameWithoutExtension(name) } as T;
        }
    }
}
