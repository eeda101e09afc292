// Stand-in for Unity's WaitForEndOfFrame.
namespace UnityEngine
{
    public class WaitForEndOfFrame
    {
    }
}
