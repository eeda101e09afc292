// Stand-in for Unity's Sprite: a named image; nothing is drawn.
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
