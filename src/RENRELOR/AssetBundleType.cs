/*
 * Names the bundles IAssetBundlesLoader.Get fetches from: sounds or effects.
 */
namespace RENRELOR
{
    public enum AssetBundleType
    {
        Sounds,
        Effects
    }
}
