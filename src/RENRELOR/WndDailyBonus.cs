/*
 * Shows a horizontal row of daily-bonus entries and scrolls it so that a chosen entry sits
 * centred. OnSetup stores the day list, and Init builds one child item per day from it and records
 * the day flagged Current. When the Enable animation ends, the row scrolls to that day, and
 * selecting any item later scrolls to it the same way.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System;
using System.Collections.Generic;
using RENRELOR;
using DG.Tweening;

namespace RENRELOR
{
    public class WndDailyBonus : ARController
    {
        public Transform grid;
        public ARController itemsParent;
        public UnityEngine.UI.ScrollRect sRect;

        private IUIDailyAwards content;
        private List<ItemDailyBonus> items = new List<ItemDailyBonus>();
        private List<IUIDailyBonus> days = new List<IUIDailyBonus>();
        private int current = -1;

        protected override void OnSetup(PSYParams param)
        {
            content = param.Get<IUIDailyAwards>(0);
            if (content == null) return;
            days = content.Days;
        }

        protected override void Init()
        {
            ItemDailyBonus item = null;

            for (int i=0; i < days.Count; i++)
            {
                item = (ItemDailyBonus)itemsParent.AddChild(PSYItem.DailyBonus, grid, string.Empty);
                item.view.index = i;
                item.Setup(days[i].ToParam());
                item.button.OnJoySelect += OnItemSelect;
                items.Add(item);
                if (days[i].Current) current = i;
            }
        }

        protected override void OnViewAnimationCompleted(PSYController cont, PSYAnimationEvent e)
        {
            if (cont.view != view || e != PSYAnimationEvent.Enable)
                return;

            // Runs only once this view's Enable animation finishes; with no day flagged Current
            // there is nothing to scroll to.
            if (current >= 0)
                ScrollTo(items[current], true);
        }

        private void OnItemSelect(ARController item)
        {
            ScrollTo(item);
        }

        private void ScrollTo(ARController item, bool main = false)
        {
            // A select event comes from an element nested inside the item, so going three parents
            // up reaches the item controller; the main call already passes the item itself.
            if(!main) item = item.transform.parent.parent.parent.GetComponent<ARController>();
            float itemWidth = item.Rect.sizeDelta.x;
            float fullWidth = grid.GetComponent<RectTransform>().sizeDelta.x;
            float viewWidth = sRect.GetComponent<RectTransform>().rect.width;
            // This is the left edge the view needs for the item's centre to sit mid-view; the
            // pivot term shifts anchoredPosition from the item's pivot to its centre.
            float pivotX = (item.Rect.anchoredPosition.x + itemWidth * (0.5f - item.Rect.pivot.x)) - viewWidth / 2f;

            float pivot = 0f;
            // For example, an item at x 1000 with width 200 and pivot 0 has its centre at 1100,
            // and a view of 800 gives pivotX 700. With a grid of 2000 that falls in the last
            // branch, giving 700 / 1200 ≈ 0.58. Values between fullWidth - viewWidth and fullWidth
            // - viewWidth / 2 come out above 1 and are clamped below.
            if (pivotX < 0.0f)
                pivot = 0f;
            else if (pivotX > fullWidth - viewWidth / 2f)
                pivot = 1f;
            else
                pivot = pivotX / (fullWidth - viewWidth);

            sRect.GetComponent<UnityEngine.UI.ScrollRect>().DOHorizontalNormalizedPos(Mathf.Clamp01(pivot), 0.3f);
        }

        protected override void OnChildClick(PSYViewEventArgs e)
        {
            if (e.item == PSYItem.Button)
                ARGUEManager.NavigateBack();
        }
    }
}
