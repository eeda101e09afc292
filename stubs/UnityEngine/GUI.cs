// Stand-in for Unity's immediate-mode GUI: keeps what was drawn in a list.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<KeyValuePair<Rect, string>> Drawn = new List<KeyValuePair<Rect, string>>();

        public static void Label(Rect position, string text)
        {
            Drawn.Add(new KeyValuePair<Rect, string>(position, text));
        }
    }
}
