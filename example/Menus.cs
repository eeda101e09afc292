/*
 * Drives the menus on server-like data. Run points persistentDataPath at a fresh temp folder and
 * loads the menu services. It opens three settings panels on the same Options and clicks their
 * lines, then opens the statistics panel and the daily bonus window. Open instantiates a prefab
 * under the canvas, activates it, runs Setup and casts it to the expected controller. Click,
 * Picker and the reads all go through each ARController's view and its named widgets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENRELOR;
using TelroNo;
using UnityEngine;

/// <summary>
/// The player in the menus: the settings panels on the Options, the statistics panel and the
/// daily bonus window on data that the server gives.
/// </summary>
public static class Menus
{
    public static void Run()
    {
        Host.Clear();
        // A new folder per run means nothing written by an earlier run is present.
        Application.persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "menus-" + Guid.NewGuid().ToString("N"));
        Load();
        ProfileInfo.playerId = 1001;
        IOptions options = StaticContainer.Options;
        Transform canvas = new GameObject("Canvas", typeof(RectTransform)).transform;

        // All three panels get the same options, so a change made in one is read back through
        // options.
        PanelSettings graphics = Open<PanelSettings>("PanelSettingsGraphics", canvas, PSYParams.New(options));
        PanelSettings markers = Open<PanelSettings>("PanelSettingsMarkers", canvas, PSYParams.New(options));
        PanelSettings main = Open<PanelSettings>("PanelSettingsMain", canvas, PSYParams.New(options));
        Host.Step(0.1f);
        Console.WriteLine("Graphics quality picker: {0}", Picker(graphics.lines[0].item));
        // Child index 2 is the picker's third option, which the next line labels UI_Medium.
        Click(graphics.lines[0].item.transform.GetChild(2));
        Console.WriteLine("Picked {0}: graphics quality {1}, picker {2}", "UI_Medium", options.GraphicsQuality, Picker(graphics.lines[0].item));
        Click(markers.lines[1].item.transform);
        Console.WriteLine("Flag marker toggled: option {0}, preview shows it {1}", options.GetMarker(UnitMarkerType.Flag),
            markers.transform.Find("Indicators").Find("Flag").gameObject.activeSelf);
        // The cast throws if the nick line is not a SettingsInput.
        SettingsInput nick = (SettingsInput)main.lines[0].item;
        nick.input.text = "Ace";
        // ChangeValue is called after each text change before the confirm button is checked.
        nick.ChangeValue();
        Console.WriteLine("Typed 'Ace': confirm disabled {0}", nick.button.view.Disabled);
        // The button gets MouseDown, not Click.
        nick.button.view.Perform(PSYViewEvent.MouseDown);
        Console.WriteLine("Pressed the disabled confirm: player name {0}", options.PlayerName);
        // The second name has 12 characters, against 3 for "Ace".
        nick.input.text = "Ace of tanks";
        nick.ChangeValue();
        nick.button.view.Perform(PSYViewEvent.MouseDown);
        Console.WriteLine("Typed 'Ace of tanks' and confirmed: player name {0}, nick row shows '{1}'", options.PlayerName,
            nick.button.view.GetWidget("Text").Value);
        Click(main.lines[2].item.transform);
        Console.WriteLine("Language switched: nick row shows '{0}'", nick.button.view.GetWidget("Text").Value);

        PanelStat stat = Open<PanelStat>("PanelStat", canvas, PSYParams.New(new PlayerStatistics
        {
            Me = true, Rating = 1450, Chevron = 4, Rank = 3, Exp = new Clamper(400, 0, 1000),
            StatisticItemsTop = new List<IUIStatItem> { new StatItem("WinRate", 54), new StatItem("Battles", 310), new StatItem("AvDamage", 820), new StatItem("AvExp", 96) },
            StatisticItemsLines = new[] { "Hits", "Damage", "Accuracy", "Shots", "Frags", "Deaths" }.Select((p, i) => (IUIStatItem)new StatItem(p, 100 * i + 7)).ToList()
        }));
        Host.Step(0.1f);
        // Only children that carry an ARController are listed.
        Console.WriteLine("Statistics: title {0}, rating {1}, bar {2}, thumb at {3}, lines {4}", stat.view.GetWidget("Title").Value,
            stat.view.GetWidget("Value").Value, stat.bar.view.GetWidget("Bar").Value, stat.bar.view.GetWidget("Thumb").Rect.anchorMin.x,
            string.Join(", ", stat.panelC.transform.Cast<Transform>().Where(t => t.GetComponent<ARController>() != null)
                .Select(t => t.GetComponent<ARController>().view.GetWidget("Text").Value + "=" + t.GetComponent<ARController>().view.GetWidget("Value").Value)));

        ARGUEManager.Layout(ARPage.DailyBonus, PSYParams.New(new DailyAwards
        {
            Days = Enumerable.Range(1, 7).Select(d => (IUIDailyBonus)new DailyBonus { Day = d, Award = new CurrencyValue(d == 7 ? CurrencyType.Gold : CurrencyType.Silver, 500 * d), Taken = d < 4, Current = d == 4 }).ToList()
        }));
        Host.Frames(10, 0.1f);
        WndDailyBonus daily = (WndDailyBonus)ARGUEManager.Window;
        Console.WriteLine("Daily bonus: {0} days, scrolled to {1:F2}, today {2}", daily.grid.childCount, daily.sRect.horizontalNormalizedPosition,
            daily.grid.Cast<Transform>().Select(t => t.GetComponent<ItemDailyBonus>()).First(i => i.view.Selected).view.GetWidget("Day").Value);
        Click(daily.transform.Find("Back"));
        Host.Step(0.1f);
        // A destroyed Unity object compares equal to null, so this prints False once the window
        // has been destroyed.
        Console.WriteLine("Back pressed: daily bonus window open {0}", daily != null);
    }

    /// <summary>
    /// The menu scene's services, with what the server gives: the nickname price, the region and
    /// the player's name.
    /// </summary>
    public static void Load()
    {
        GameObject services = new GameObject("Services");
        // Changing the nickname costs 100 gold.
        services.AddComponent<Options>().ChangeNickPrice = new CurrencyValue(CurrencyType.Gold, 100);
        services.AddComponent<Localization>();
        services.AddComponent<Profile>().Region = "EU";
        services.AddComponent<UI>();
        services.AddComponent<RENRELOR.Input>();
        ProfileInfo.PlayerName = "Player";
    }

    static T Open<T>(string prefab, Transform canvas, PSYParams param) where T : ARController
    {
        ARController panel = PSYPrefabs.Instantiate(prefab, canvas);
        // The panel is activated before Setup runs.
        panel.gameObject.SetActive(true);
        panel.Setup(param);
        // The cast throws if the prefab's controller is not a T.
        return (T)panel;
    }

    static void Click(Transform target)
    {
        // This throws if the target has no ARController.
        target.GetComponent<ARController>().view.Perform(PSYViewEvent.Click);
    }

    static string Picker(ARController picker)
    {
        // Selected options are wrapped in brackets and disabled ones get "(off)", for example "Low
        // [Medium] High(off)".
        return string.Join(" ", picker.transform.Cast<Transform>().Select(t => t.GetComponent<ARController>().view)
            .Select(v => (v.Selected ? "[" : "") + v.GetWidget("Text").Value + (v.Selected ? "]" : "") + (v.Disabled ? "(off)" : "")));
    }
}
