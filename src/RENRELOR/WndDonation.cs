/*
 * Lists bank offers grouped into donation tabs and shows the premium details of a clicked offer.
 * Init decides which tabs exist (only Premium on Steam, otherwise every type with offers), fills
 * the title bar and builds the current tab. ChangeTab is the one place that rebuilds the item row
 * from GetTabList; it is reached from tab selection, from setup with a tab parameter and from unit
 * purchases. The shared array list keeps click indexes mapped back to bank items.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

namespace RENRELOR
{
    public class WndDonation : ARController
    {
        public Transform grid;
        public ARController content;
        public PanelTitle title;
        public ARController parameters;
        public UnityEngine.UI.ScrollRect scrollRect;
        public List<bool> premium = new List<bool>();
        public List<string> actions = new List<string>();
        public Sprite premAnim;
        private DonationType currentTab;

        private List<ItemDonation> items = new List<ItemDonation>();
        private IUIBankItem[] source;
        private IUIBankItem[] sourceDiscount;
		private bool first = true;

        public UnityEngine.UI.GridLayoutGroup group;
        private IUIBankItem[] list;

        [SerializeField]
        UnityEngine.UI.Text linePrefab;
        private List<UnityEngine.UI.Text> lines = new List<UnityEngine.UI.Text>();

        private List<DonationType> types = new List<DonationType>();

        protected override void Init()
        {
            List<int> removed = new List<int>();
            types = PSYTools.EnumToObjectList<DonationType>(typeof(DonationType));

            // On Steam only the Premium tab is offered and the title gets just that name, while
            // currentTab is left as it is.
            if (StaticType.UI.Instance<IUI>().IsSteam)
            {
                types = new List<DonationType>() { DonationType.Premium };
                title.Set(PSYParams.New("DonationType", PSYTools.EnumToStringList(typeof(DonationType)).Where(x => x == "Premium").ToList()));
            }
            else
            {
                // The loop walks backwards so that Remove does not shift entries still to be
                // visited; removed keeps the positions of the empty tabs.
                for (int i = types.Count - 1; i >= 0 ; i--)
                {
                    if (GetTabList(types[i]).Length == 0)
                    {
                        removed.Add(i);
                        types.Remove(types[i]);
                    }
                }

                // If the current tab was dropped, the code switches to the first remaining type.
                // If none remain, currentTab stays unchanged and the title receives index -1 from
                // IndexOf.
                if(removed.Contains((int)currentTab))
                {
                    for (int i = 0; i < types.Count; i++)
                    {
                        if (!removed.Contains((int)types[i]))
                        {
                            currentTab = types[i];
                            break;
                        }
                    }
                }

                List<string> names = new List<string>();

                for (int i = 0; i < types.Count; i++)
                    names.Add("Donation_" + types[i].ToString());

                List<string> tips = new List<string>();

                for (int i = 0; i < types.Count; i++)
                    tips.Add("DonationType_" + types[i].ToString());

                // Keys are built from each kept type's name, so Sale gives Donation_Sale and
                // DonationType_Sale; the last argument is the current tab's position among the
                // kept types.
                title.Set(PSYParams.New(names, tips, types.IndexOf(currentTab)));
            }

            ChangeTab(currentTab);
        }

        protected override void OnSetup(PSYParams param)
        {
            if(param.Contains<DonationType>(true))
                currentTab = param.Get<DonationType>(0);

            // Once the window is set up, a new tab parameter forces a rebuild and moves the title
            // to that tab; before setup, Init picks up currentTab instead.
            if (setup)
            {
                ChangeTab(currentTab, true);
                title.ChangeTab(types.IndexOf(currentTab));
            }
        }

        private IUIBankItem[] GetTabList(DonationType tab)
        {
            // Both bank arrays are reread on every call, so each rebuild uses the latest bank
            // contents.
            source = StaticContainer.Get<IBank>(StaticType.Bank).Items;
            sourceDiscount = StaticContainer.Get<IBank>(StaticType.Bank).SaleItems;

            switch (tab)
            {
                case DonationType.Sale:
                    // The Sale tab takes every type from the sale list, while other tabs filter
                    // the full list by type. Inactive entries are hidden unless their type is
                    // Units.
                    return sourceDiscount.Where(x => (x != null && (x.IsActive || x.Type == DonationType.Units))).ToArray();
                default:
                    return source.Where(x => (x != null && x.Type == tab && (x.IsActive || x.Type == DonationType.Units))).ToArray();
            }
        }

        private void AddItem(IUIBankItem bankItem)
        {
            var item = (ItemDonation)content.AddChild(PSYItem.Donation, grid, string.Empty);
            // The index equals the item's position in list, which OnChildClick uses to look up the
            // bank item.
            item.view.index = items.Count;
            item.Setup(PSYParams.New(bankItem));
            items.Add(item);
            item.button.OnJoySelect += OnItemSelect;
        }

        private void OnItemSelect(ARController item)
        {
            ScrollTo(item);
        }

        private void ScrollTo(ARController item)
        {
            // Going one parent up reaches the item controller. The view width here comes from
            // sizeDelta, which matches the rect width only when the view's anchors coincide.
            item = item.transform.parent.GetComponent<ARController>();
            float itemWidth = item.Rect.sizeDelta.x;
            float fullWidth = grid.GetComponent<RectTransform>().sizeDelta.x;
            float viewWidth = scrollRect.GetComponent<RectTransform>().sizeDelta.x;
            float pivotX = (item.Rect.anchoredPosition.x + itemWidth * (0.5f - item.Rect.pivot.x)) - viewWidth / 2f;

            float pivot = 0f;
            if (pivotX < 0.0f)
                pivot = 0f;
            else if (pivotX > fullWidth - viewWidth / 2f)
                pivot = 1f;
            else
                pivot = pivotX / (fullWidth - viewWidth);

            scrollRect.GetComponent<UnityEngine.UI.ScrollRect>().DOHorizontalNormalizedPos(Mathf.Clamp01(pivot), 0.3f);
        }

        protected override void OnChildClick(PSYViewEventArgs e)
        {
            switch (e.item)
            {
                case PSYItem.Donation:
                    // Clicking an item fills the parameters panel. The previous description lines
                    // are destroyed and one line per entry is stacked 60 units apart from -130, so
                    // the third line sits at -250.
                    parameters.view.SetWidget("Title", list[e.index].PremiumTitle);
                    foreach (var oldLine in lines)
                        Object.Destroy(oldLine.gameObject);
                    lines.Clear();
                    for(int i = 0; i < list[e.index].PremiumDescription.Length; i++)
                    {
                        var line = Object.Instantiate(linePrefab, parameters.transform);
                        line.text = list[e.index].PremiumDescription[i];
                        line.rectTransform.anchoredPosition = new Vector2(0, -130 - 60 * i);
                        lines.Add(line);
                    }
                    break;
                default:
                    // Index 100 on any other child closes the parameters panel.
                    if (e.index == 100)
                        parameters.view.Close();
                    break;
            }
        }

        protected override void OnChildSelect(PSYViewEventArgs e, bool selected)
        {
            if (!selected) return;

            switch (e.item)
            {
                case PSYItem.Tab:
                    // e.index is a position in the filtered types list, which matches the title's
                    // tab order.
                    ChangeTab(types[e.index]);
                    break;
                default:
                    break;
            }
        }

        public override void PSYEventHandler(PSYEvent e, PSYParams param)
        {
            switch (e)
            {
                case PSYEvent.UnitBought:
                    // After a purchase the current tab is rebuilt even though it has not changed,
                    // since the offers it shows may differ.
                    ChangeTab(currentTab, true);
                    break;
            }
        }

        void ChangeTab(DonationType tab, bool force = false)
        {
            // The first flag lets the initial call build the row even when tab equals the default
            // currentTab.
            if (!force && !first && tab == currentTab)
                return;
            first = false;

            currentTab = tab;
            list = GetTabList(tab);

            for (int i = 0; i < items.Count; i++)
                items[i].view.Kill();

            items.Clear();

            for (int i = 0; i < list.Length; i++)
                AddItem(list[i]);

            // Three items or fewer are centred with pivot 0.5 at x 960; more are left-aligned at 0
            // so the row can scroll.
            group.GetComponent<RectTransform>().pivot = new Vector2(list.Length <= 3 ? 0.5f : 0f, 1f);
            group.GetComponent<RectTransform>().anchoredPosition = new Vector2(list.Length <= 3 ? 960 : 0, 0);
        }
    }
}
