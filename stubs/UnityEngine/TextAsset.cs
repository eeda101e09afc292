// Stand-in for Unity's TextAsset.
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Built from bytes, unlike Unity's.
    /// </summary>
    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}
