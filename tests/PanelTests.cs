/*
 * Checks the statistics panel, the title bar and the daily bonus window by opening them in a test
 * scene, stepping frames and reading widget values, child positions and view states back through
 * UITest. Stats builds the panel data, with Me deciding whether the experience bar shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using UnityEngine;
using Xunit;

public class PanelTests
{
    public PanelTests()
    {
        UITest.Scene();
    }

    static PlayerStatistics Stats(bool me)
    {
        // Top items get values 0 to 3 and line items 10 to 15 from their index, so each tile's
        // value shows which entry it came from.
        return new PlayerStatistics
        {
            Me = me, Rating = 1450, Chevron = 4, Rank = 3, Exp = new Clamper(400, 0, 1000),
            StatisticItemsTop = new[] { "WinRate", "Battles", "AvDamage", "AvExp" }.Select((p, i) => (IUIStatItem)new StatItem(p, i)).ToList(),
            StatisticItemsLines = new[] { "Hits", "Damage", "Accuracy", "Shots", "Frags", "Deaths" }.Select((p, i) => (IUIStatItem)new StatItem(p, 10 + i)).ToList()
        };
    }

    [Fact]
    public void TheStatisticsPanelShowsRankBarTilesAndTwoColumnsOfLines()
    {
        PanelStat stat = UITest.Open<PanelStat>("PanelStat", PSYParams.New(Stats(true)));
        Assert.Equal(new object[] { "UI_NameRank_3", 1450 }, new[] { UITest.Widget(stat, "Title"), UITest.Widget(stat, "Value") });
        Assert.Equal("Chevron_4", ((Sprite)UITest.Widget(stat.panelTop, "Chevron")).name);
        // The bar shows the previous and the current chevron, 3 and 4 for Chevron 4.
        Assert.Equal(new[] { "Chevron_3", "Chevron_4" }, new[] { "Icon1", "Icon2" }.Select(w => ((Sprite)UITest.Widget(stat.bar, w)).name));
        Assert.True(stat.bar.gameObject.activeSelf);
        // Exp 400 in the range 0 to 1000 gives 0.4, and the thumb is anchored at that x.
        Assert.Equal(0.4f, UITest.Widget(stat.bar, "Bar"));
        RectTransform thumb = stat.bar.view.GetWidget("Thumb").Rect;
        Assert.Equal(new[] { 0.4f, 0f, 0.4f, 1f }, new[] { thumb.anchorMin.x, thumb.anchorMin.y, thumb.anchorMax.x, thumb.anchorMax.y });

        ARController[] top = UITest.Children(stat.panelTop);
        // Four top tiles 300 apart are centred on zero: -450, -150, 150, 450.
        Assert.Equal(new[] { -450f, -150f, 150f, 450f }, top.Select(t => t.transform.localPosition.x));
        Assert.Equal(new object[] { "Stat_Battles", 1 }, new[] { UITest.Widget(top[1], "Text"), UITest.Widget(top[1], "Value") });
        ARController[] lines = UITest.Children(stat.panelC);
        // Six lines split into two columns of three at x -530 and 570, stepping down by 100 from y
        // 100, with the view index restarting at 0 in each column; lines[3], first of the second
        // column, is Shots.
        Assert.Equal(new[] { -530f, -530f, -530f, 570f, 570f, 570f }, lines.Select(l => l.transform.localPosition.x));
        Assert.Equal(new[] { 100f, 0f, -100f, 100f, 0f, -100f }, lines.Select(l => l.transform.localPosition.y));
        Assert.Equal(new[] { 0, 1, 2, 0, 1, 2 }, lines.Select(l => l.view.index));
        Assert.Equal("Stat_Shots", UITest.Widget(lines[3], "Text"));

        UITest.Click(stat.transform.Find("Rating"));
        Assert.Equal(ARPage.Ranks, ARGUEManager.Current);
        // With Me false the experience bar is hidden.
        Assert.False(UITest.Open<PanelStat>("PanelStat", PSYParams.New(Stats(false))).bar.gameObject.activeSelf);
    }

    [Fact]
    public void TheTitleBarLaysOutTabsAndSeparatorsFromAnEnum()
    {
        PanelTitle title = PSYPrefabs.Instantiate("PanelTitle", null) as PanelTitle;
        title.gameObject.SetActive(true);
        // The tabs come from the WindowShowCause enum, with tab 1 selected and tab 2 listed as
        // disabled.
        title.Set(PSYParams.New(typeof(WindowShowCause), 1, new List<int> { 2 }));
        Host.Step(0.1f);
        // Only the middle entry of the first list is non-zero, matching the one visible badge.
        title.Setup(PSYParams.New(new List<int> { 0, 5, 0 }, new List<int> { 0, 1, 2 }));
        title.view.Open();
        Host.Frames(8, 0.1f);

        Assert.Equal(new[] { "UI_Tab_WindowShowCause_UnitSelection", "UI_Tab_WindowShowCause_UserInput", "UI_Tab_WindowShowCause_BattleEnd" }, title.items.Select(i => UITest.Widget(i, "Text")));
        Assert.Equal(new[] { "WindowShowCause_UnitSelection", "WindowShowCause_UserInput", "WindowShowCause_BattleEnd" }, title.items.Select(i => ((Sprite)UITest.Widget(i, "Icon")).name));
        // Three 300-wide tabs sit at -300, 0 and 300, separators fall halfway between at 150 and
        // -150, and the bar grows to 900 by 80.
        Assert.Equal(new[] { -300f, 0f, 300f }, title.items.Select(i => i.Rect.anchoredPosition3D.x));
        Assert.Equal(300, title.items[0].Rect.sizeDelta.x);
        Assert.Equal(new[] { 150f, -150f }, UITest.Children(title).Where(c => c.item == PSYItem.TitleSeparator).Select(s => s.Rect.anchoredPosition3D.x));
        Assert.Equal(new[] { false, true, false }, title.items.Select(i => i.view.Selected));
        Assert.Equal(new[] { false, false, true }, title.items.Select(i => i.view.Disabled));
        Assert.Equal(new[] { false, true, false }, title.items.Select(i => i.view.GetWidget("Badge").gameObject.activeSelf));
        Assert.Equal(new Vector2(900, 80), title.Rect.sizeDelta);

        // With 7 the third tab becomes selected and the second is released.
        title.ChangeTab(7);
        Assert.True(title.items[2].view.Selected);
        Assert.False(title.items[1].view.Selected);
    }

    [Fact]
    public void TheTitleBarTakesStringListsWithIconsOrTextOnly()
    {
        PanelTitle title = PSYPrefabs.Instantiate("PanelTitle", null) as PanelTitle;
        title.gameObject.SetActive(true);
        // String lists give text keys with a UI_ prefix; an empty icon name hides the icon and
        // centres the text at zero.
        title.Set(PSYParams.New("Shop", new List<string> { "Gold", "Units" }, new List<string> { "", "Tank" }));
        Host.Step(0.1f);
        Assert.Equal(new[] { "UI_Gold", "UI_Units" }, title.items.Select(i => UITest.Widget(i, "Text")));
        Assert.False(title.items[0].view.GetWidget("Icon").gameObject.activeSelf);
        Assert.Equal(Vector3.zero, title.items[0].view.GetWidget("Text").Rect.anchoredPosition3D);
        Assert.Equal("Tank", ((Sprite)UITest.Widget(title.items[1], "Icon")).name);

        PanelTitle texts = PSYPrefabs.Instantiate("PanelTitle", null) as PanelTitle;
        texts.gameObject.SetActive(true);
        // In text-only mode the text sits 2 units up, the last item is marked monopolist and
        // separator lines are fully transparent.
        texts.textOnly = true;
        texts.Set(PSYParams.New("Shop", new List<string> { "A", "B" }));
        Host.Step(0.1f);
        Assert.Equal(2, texts.items[0].view.GetWidget("Text").Rect.anchoredPosition.y);
        Assert.True(texts.items[1].monopolist);
        Assert.Equal(0, ((Color)UITest.Widget(UITest.Children(texts).First(c => c.item == PSYItem.TitleSeparator), "Line")).a);
    }

    [Fact]
    public void TheDailyBonusWindowScrollsToTodayAndGoesBack()
    {
        // Today at 0 or 1 leaves the scroll at 0, 4 puts it at 0.5 and 7 at 1; selecting the day
        // at the far end then scrolls fully to that side.
        foreach (int today in new[] { 0, 1, 4, 7 })
        {
            ARGUEManager.Layout(ARPage.Social);
            ARGUEManager.Layout(ARPage.DailyBonus, PSYParams.New(new DailyAwards
            {
                Days = Enumerable.Range(1, 7).Select(d => (IUIDailyBonus)new DailyBonus { Day = d, Award = new CurrencyValue(CurrencyType.Silver, 100 * d), Current = d == today }).ToList()
            }));
            Host.Frames(10, 0.1f);
            WndDailyBonus daily = (WndDailyBonus)ARGUEManager.Window;
            ItemDailyBonus[] days = daily.grid.Cast<Transform>().Select(t => t.GetComponent<ItemDailyBonus>()).ToArray();
            Assert.Equal(Enumerable.Range(1, 7).Cast<object>(), days.Select(d => UITest.Widget(d, "Day")));
            // Day 7 shows 100 × 7 = 700 silver.
            Assert.Equal(700f, UITest.Widget(days[6], "Value"));
            Assert.Equal(today <= 1 ? 0 : today == 4 ? 0.5f : 1, daily.sRect.horizontalNormalizedPosition, 3);

            days[today == 7 ? 0 : 6].button.view.Select();
            Host.Frames(4, 0.1f);
            Assert.Equal(today == 7 ? 0 : 1, daily.sRect.horizontalNormalizedPosition, 3);

            // Back destroys the window, which Unity's null comparison then reports as null, and
            // returns to the Social page laid out first.
            UITest.Click(daily.transform.Find("Back"));
            Host.Step(0.1f);
            Assert.True(daily == null);
            Assert.Equal(ARPage.Social, ARGUEManager.Current);
        }
    }
}
