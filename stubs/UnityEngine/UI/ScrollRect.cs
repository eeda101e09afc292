// Stand-in for Unity UI's ScrollRect: keeps its horizontal scroll position.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
    }
}
