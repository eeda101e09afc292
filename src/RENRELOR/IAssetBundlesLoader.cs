/*
 * Service reporting whether bundles loaded and fetching an asset by bundle and path.
 */
using UnityEngine;

namespace RENRELOR
{
    public interface IAssetBundlesLoader : IStatic
    {
        bool Loaded { get; }
        T Get<T>(AssetBundleType type, string path) where T : Object;
    }
}
