// Stand-in for Unity UI's GridLayoutGroup: lays its active children out in one row of cells, left
// to right, at the end of each frame, and sizes itself to them.
using System.Linq;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : MonoBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public Vector2 spacing { get; set; }

        private void LateUpdate()
        {
            RectTransform[] cells = transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).OfType<RectTransform>().ToArray();
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].sizeDelta = cellSize;
                cells[i].anchoredPosition = new Vector2(i * (cellSize.x + spacing.x) + cellSize.x * cells[i].pivot.x, -cellSize.y / 2);
            }
            RectTransform own = (RectTransform)transform;
            own.sizeDelta = new Vector2(cells.Length * cellSize.x + System.Math.Max(0, cells.Length - 1) * spacing.x, cellSize.y);
        }
    }
}
