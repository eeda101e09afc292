// Stand-in for Photon's MonoBehaviour base class.
namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}
