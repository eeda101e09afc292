using UnityEngine;
using UnityEngine.UI;

namespace RENRELOR
{
    /// <summary>
    /// A named part of a view that shows one value: a text, a number, a sprite, a colour or a size.
    /// </summary>
    public class PSYWidget : MonoBehaviour
    {
        public object Value { get; private set; }
        public bool Enabled { get; set; } = true;
        public RectTransform Rect { get { return (RectTransform)transform; } }
        public Text Text { get { return GetComponent<Text>() ?? gameObject.AddComponent<Text>(); } }

        public void Set(object value)
        {
            Value = value;
            if (value is string) Text.text = (string)value;
            if (value is Vector2) Rect.sizeDelta = (Vector2)value;
        }

        public void SetPos(Vector3 position, bool animate = true)
        {
            Rect.anchoredPosition3D = position;
        }

        public void SetYPos(float y)
        {
            Rect.anchoredPosition = new Vector2(Rect.anchoredPosition.x, y);
        }
    }
}
