using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// The pages that the player has gone through. Layout opens the page's window ("Wnd" + page)
    /// when there is one, or only records the page; NavigateBack closes the current page's window
    /// and returns to the page before.
    /// </summary>
    public static class ARGUEManager
    {
        private static readonly List<KeyValuePair<ARPage, ARController>> pages = new List<KeyValuePair<ARPage, ARController>>();
        private static Transform canvas;

        public static bool IsBattle { get; set; }

        public static ARPage? Current { get { return pages.Count == 0 ? (ARPage?)null : pages[pages.Count - 1].Key; } }

        public static ARController Window { get { return pages.Count == 0 ? null : pages[pages.Count - 1].Value; } }

        public static void Layout(ARPage page, PSYParams param = null)
        {
            ARController window = null;
            if (PSYPrefabs.Exists("Wnd" + page))
            {
                if (canvas == null) canvas = new GameObject("Canvas", typeof(RectTransform)).transform;
                window = PSYPrefabs.Instantiate("Wnd" + page, canvas);
                window.gameObject.SetActive(true);
                if (param != null) window.Setup(param);
                window.view.Open();
            }
            pages.Add(new KeyValuePair<ARPage, ARController>(page, window));
        }

        public static void NavigateBack()
        {
            if (pages.Count == 0) return;
            ARController window = pages[pages.Count - 1].Value;
            if (window != null) window.view.Kill();
            pages.RemoveAt(pages.Count - 1);
        }
    }
}
