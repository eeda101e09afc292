/*
 * Drives the settings panels end to end. The constructor rebuilds a fresh menu scene and fetches
 * the shared options object. Each test opens a panel prefab bound to that object through UITest,
 * works it with clicks or direct calls, and then checks both the options values and the widget
 * state the panel shows.
 */
using System.Linq;
using RENRELOR;
using TelroNo;
using UnityEngine;
using Xunit;

public class SettingsTests
{
    readonly Options options;

    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from a freshly loaded scene
    /// and its own temp data folder.
    /// </summary>
    public SettingsTests()
    {
        UITest.Scene();
        options = StaticType.Options.Instance<Options>();
    }

    static string Picker(ARController picker)
    {
        // Each child is rendered as its "Text" widget with "*" in front when selected and "-" when
        // disabled, joined by spaces; a disabled child with empty text becomes just "-", so a
        // whole picker fits in one assertion.
        return string.Join(" ", UITest.Children(picker).Select(c => (c.view.Selected ? "*" : "") + (c.view.Disabled ? "-" : "") + UITest.Widget(c, "Text")));
    }

    [Fact]
    public void GraphicsPickersMapPositionsAndRoundTripThroughOptions()
    {
        // The platform is set before the panel is opened so it is already in place while the panel
        // is built.
        Application.platform = RuntimePlatform.Android;
        PanelSettings graphics = UITest.Open<PanelSettings>("PanelSettingsGraphics", PSYParams.New(options));
        Assert.Equal("-UI_Ultra *UI_High UI_Medium UI_Low UI_Manual", Picker(graphics.lines[0].item));
        Assert.Equal("-UI_Ultra UI_High *UI_Medium UI_Low", Picker(graphics.lines[1].item));
        Assert.Equal("- *UI_High UI_Medium UI_Low", Picker(graphics.lines[2].item));
        // Child order runs opposite to the stored index: the first child (UI_Ultra) carries index
        // 4 and the last (UI_Manual) index 0.
        Assert.Equal(new[] { 4, 3, 2, 1, 0 }, UITest.Children(graphics.lines[0].item).Select(c => c.view.index));
        // The first two children sit at x 0 and -170, so the entries are laid out 170 units apart
        // running leftward.
        Assert.Equal(new[] { 0f, -170f }, UITest.Children(graphics.lines[0].item).Take(2).Select(c => c.transform.localPosition.x));

        // Manual on row 0 and Low on rows 1 and 2 give GraphicsQuality -1, RenderDistanceQuality 0
        // with RenderDistance 300, and TextureQuality 2.
        UITest.Click(UITest.Children(graphics.lines[0].item)[4]);
        UITest.Click(UITest.Children(graphics.lines[1].item)[3]);
        UITest.Click(UITest.Children(graphics.lines[2].item)[3]);
        Assert.Equal(new[] { -1, 0, 2, 300 }, new[] { options.GraphicsQuality, options.RenderDistanceQuality, options.TextureQuality, options.RenderDistance });
        // The pickers redraw from the new values, so the "*" moves to the clicked entries.
        Assert.Equal("-UI_Ultra UI_High UI_Medium UI_Low *UI_Manual", Picker(graphics.lines[0].item));
        Assert.Equal("- UI_High UI_Medium *UI_Low", Picker(graphics.lines[2].item));

        // Row 3 is a single toggle: each click flips options.Shadows and its own Selected state
        // together.
        Assert.False(graphics.lines[3].item.view.Selected);
        UITest.Click(graphics.lines[3].item);
        Assert.True(options.Shadows);
        Assert.True(graphics.lines[3].item.view.Selected);
        UITest.Click(graphics.lines[3].item);
        Assert.False(options.Shadows);
        // A newly opened panel must start its effects toggle from options.Effects.
        Assert.True(UITest.Open<PanelSettings>("PanelSettingsGraphics", PSYParams.New(options)).lines[4].item.view.Selected == options.Effects);
    }

    [Fact]
    public void MarkerTogglesUpdateOptionsAndThePreview()
    {
        PanelSettings markers = UITest.Open<PanelSettings>("PanelSettingsMarkers", PSYParams.New(options));
        // Every marker toggle starts switched on.
        Assert.All(markers.lines, l => Assert.True(l.item.view.Selected));
        // Row 2 is the HP marker: clicking it clears the option and hides only the HP indicator in
        // the preview, leaving Level visible.
        UITest.Click(markers.lines[2].item);
        Assert.False(options.GetMarker(UnitMarkerType.HP));
        Assert.False(markers.transform.Find("Indicators").Find("HP").gameObject.activeSelf);
        Assert.True(markers.transform.Find("Indicators").Find("Level").gameObject.activeSelf);
    }

    [Fact]
    public void TheMainPanelChecksTheNicknameRelabelsAndHidesTheSaveRowInBattle()
    {
        PanelSettings main = UITest.Open<PanelSettings>("PanelSettingsMain", PSYParams.New(options));
        SettingsInput nick = (SettingsInput)main.lines[0].item;
        Assert.Equal("Player", nick.input.text);
        Assert.Equal("Change nickname for 100", UITest.Widget(nick.button, "Text"));
        Assert.Equal(ProfileInfo.playerId + "  EU", UITest.Widget(main.lines[1].item, "TextC"));
        Assert.Equal("UI_SaveAccount", UITest.Widget(main.lines[4].item, "Text"));
        Assert.Equal("*UI_TurnOn UI_Important UI_TurnOff", Picker(main.lines[3].item));

        // Both the unchanged name and "Ace" leave the button disabled, and pressing it then leaves
        // PlayerName as it was.
        foreach (string typed in new[] { "Player", "Ace" })
        {
            nick.input.text = typed;
            nick.ChangeValue();
            Assert.True(nick.button.view.Disabled);
        }
        nick.button.view.Perform(PSYViewEvent.MouseDown);
        Assert.Equal("Player", options.PlayerName);
        nick.input.text = "Ace of tanks";
        nick.ChangeValue();
        Assert.False(nick.button.view.Disabled);
        nick.button.view.Perform(PSYViewEvent.MouseDown);
        Assert.Equal("Ace of tanks", options.PlayerName);

        // Clicking row 2 switches the language to Russian, and the nickname button is relabelled
        // straight away.
        UITest.Click(main.lines[2].item);
        Assert.Equal((int)SystemLanguage.Russian, options.Language);
        Assert.Equal("Сменить ник за 100", UITest.Widget(nick.button, "Text"));
        UITest.Click(main.lines[4].item);
        Assert.Equal(ARPage.Social, ARGUEManager.Current);

        // With IsBattle set, a new panel shrinks the save row to zero scale and locks the nickname
        // input; UITest.Scene also clears the flag before each test.
        ARGUEManager.IsBattle = true;
        PanelSettings battle = UITest.Open<PanelSettings>("PanelSettingsMain", PSYParams.New(options));
        Assert.Equal(Vector3.zero, battle.lines[4].transform.localScale);
        Assert.False(((SettingsInput)battle.lines[0].item).input.interactable);
        ARGUEManager.IsBattle = false;
    }

    [Fact]
    public void SoundSlidersShowAndSetTheVolumes()
    {
        PanelSettings sound = UITest.Open<PanelSettings>("PanelSettingsSound", PSYParams.New(options));
        ((SettingsSlider)sound.lines[2].item).Slide(0.25f);
        // Row 2 is the music slider; setting it to 0.25 changes only that volume, and the other
        // rows stay at 1.
        Assert.Equal(0.25f, options.GetSoundVolume(GameSettingsParameter.MusicVolume));
        Assert.Equal(new object[] { 1f, 1f, 0.25f, 1f }, sound.lines.Select(l => UITest.Widget(l.item, "Slider")));
    }
}
