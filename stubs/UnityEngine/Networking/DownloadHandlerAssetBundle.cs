// Stand-in for Unity's DownloadHandlerAssetBundle: the downloaded bytes read as an asset bundle.
namespace UnityEngine.Networking
{
    public static class DownloadHandlerAssetBundle
    {
        public static AssetBundle GetContent(UnityWebRequest www)
        {
            return www.data == null ? null : AssetBundle.FromBytes(www.data);
        }
    }
}
