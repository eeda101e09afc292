// Stand-in for Unity's AssetBundle.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
    }
}
