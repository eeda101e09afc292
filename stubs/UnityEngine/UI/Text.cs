// Stand-in for Unity UI's Text: keeps its string and alignment; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = string.Empty;
        public TextAnchor alignment { get; set; }
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
}
