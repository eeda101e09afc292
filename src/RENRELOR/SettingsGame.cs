/*
 * Four settings tabs (graphics, main, markers, sound), each taking an IOptions in OnSetup and
 * writing its values into its lines in FillData. Picker lines get a parameter set of entry count,
 * selected position and label keys. The first FillData marks toggles with isSelectedOnStart; later
 * calls move them to the current state through MouseIn or MouseOut. User changes leave the tabs as
 * PSYEvent.SettingsChanged events carrying the tab, the line index and the new value.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TelroNo;

namespace RENRELOR
{
	public class PanelSettingsGraphics : PanelSettings
	{
		IOptions options;
		protected override void OnSetup (PSYParams param)
		{
			options = param.Get<IOptions> ();
		}
		protected override void FillData (bool first = false)
		{
            PSYDebug.Log(PSYDebug.Source.Temp, "options.GraphicsQuality {0} {1} {2}", options.GraphicsQuality, options.RenderDistanceQuality, options.TextureQuality);
            // The selected position is 3 minus the quality: quality 3 selects position 0
            // ("UI_Ultra") and 0 selects "UI_Low"; -1 would reach "UI_Manual". On mobile, a
            // leading "~" makes the picker disable Ultra.
            lines [0].item.Setup (PSYParams.New (5, 3 - options.GraphicsQuality, new List<string> () { (!ExtensionMethods.Instance<IInput> (StaticType.Input).IsMobile ? "" : "~") + "UI_Ultra", "UI_High", "UI_Medium", "UI_Low", "UI_Manual" }));
            lines [1].item.Setup (PSYParams.New (4, 3 - options.RenderDistanceQuality, new List<string> () { (!ExtensionMethods.Instance<IInput> (StaticType.Input).IsMobile ? "" : "~") + "UI_Ultra", "UI_High", "UI_Medium", "UI_Low"}));
            // Position is 1 plus the quality, so quality 0 selects "UI_High"; the lone "~" entry
            // is a disabled blank slot at position 0.
            lines[2].item.Setup(PSYParams.New(4, 1 + options.TextureQuality, new List<string>() { "~", "UI_High", "UI_Medium", "UI_Low" }));
			if (first)
				lines [3].item.view.isSelectedOnStart = options.Shadows;
			else
				lines [3].item.view.Perform (!options.Shadows ? PSYViewEvent.MouseOut : PSYViewEvent.MouseIn, false, true);
			if (first)
				lines [4].item.view.isSelectedOnStart = options.Effects;
			else
				lines [4].item.view.Perform (!options.Effects ? PSYViewEvent.MouseOut : PSYViewEvent.MouseIn, false, true);
		}
		public override void PickerClick (int pickerIndex, int pickerValue)
		{
			switch (pickerIndex) {
			// Values from picker 0 are lowered by one and values from picker 2 raised by one
			// before the event is raised; other pickers pass their value unchanged. The tab comes
			// from this panel's view.index cast to SettingsTab.
			case 0: PSYGUI.Event (PSYEvent.SettingsChanged, PSYParams.New ((SettingsTab)view.index, pickerIndex, pickerValue-1)); 
				break;
			case 2: PSYGUI.Event (PSYEvent.SettingsChanged, PSYParams.New ((SettingsTab)view.index, pickerIndex, pickerValue+1)); 
				break;
			default: PSYGUI.Event (PSYEvent.SettingsChanged, PSYParams.New ((SettingsTab)view.index, pickerIndex, pickerValue)); 
				break;
			}
		}
	}
	public class PanelSettingsMain : PanelSettings
	{
		IOptions options;
		protected override void OnSetup (PSYParams param)
		{
			options = param.Get<IOptions> ();
		}

        protected override void FillData(bool first = false)
        {
            // The nickname line gets the current name, the rename label, its price amount and a
            // currency sprite chosen by price type.
            lines[0].item.Setup(PSYTools.ToParam(options.PlayerName).Add ( "UI_ChangeNick", options.ChangeNickPrice.Amount).Add(ARGUETools.LoadSprite("Money", "Money_" + options.ChangeNickPrice.Type)));
			lines [1].item.view.SetWidget ("TextC", options.PlayerID + "  " + ExtensionMethods.Instance<IProfile> (StaticType.Profile).Region, false);
			lines [1].item.view.SetWidget ("Text", "UI_ChangeServer", false);
			lines [1].item.view.GetWidget ("Text").Text.alignment = TextAnchor.MiddleCenter;
			lines [1].item.view.GetWidget ("Text").SetPos (Vector3.zero, false);
			List<string> items = new List<string> ();
            for (int i = 0; i < StaticContainer.Localization.AvailableLanguages.Count; i++)
				items.Add (StaticContainer.Localization.AvailableLanguages [i].ToString ());
			// Language names fill the picker, and the saved Language, cast to SystemLanguage, is
			// looked up among the available languages to choose the selection.
			lines [2].item.Setup (PSYParams.New (items, "UI_Opt_Language", StaticContainer.Localization.AvailableLanguages.IndexOf ((SystemLanguage)options.Language)));
			// Notifications 2 selects "UI_TurnOn" and 0 selects "UI_TurnOff".
			lines [3].item.Setup (PSYParams.New (3, 2 - options.Notifications, new List<string> () { "UI_TurnOn", "UI_Important", "UI_TurnOff"}));
			bool collapseSaveAccount = false;
			// In battle or on Steam the save-account line is collapsed by scaling it to zero
			// instead of being set up.
			if (ARGUEManager.IsBattle || ExtensionMethods.Instance<IUI>(StaticType.UI).IsSteam)
				collapseSaveAccount = true;
			if (collapseSaveAccount) {
				lines [4].transform.localScale = Vector3.zero;
			}else {
				lines [4].item.view.GetWidget ("Text").Text.alignment = TextAnchor.MiddleCenter;
				lines [4].item.view.GetWidget ("Text").SetPos (Vector3.zero, false);
				lines [4].item.view.SetWidget ("Text", "UI_SaveAccount", false);
				lines [4].item.view.EnableWidget ("TextC", false);
			}
		}
		protected override void Toggle (int index, bool selected)
		{
			PSYGUI.Event (PSYEvent.SettingsChanged, PSYParams.New (SettingsTab.Main, 4, (SocialType)(index - 4), selected));
		}
        public override void Input(int index, string text)
        {
			PSYGUI.Event (PSYEvent.SettingsChanged, PSYParams.New (SettingsTab.Main, index, text));
        }
		public override void Button (int index)
		{
			base.Button (index);
			switch (index) {
			// Button 4 opens the Social page after the base handling.
			case 4: ARGUEManager.Layout (ARPage.Social); break;
			}
		}
	}

	public class PanelSettingsMarkers : PanelSettings
	{
        public ItemBattleTankIndicator indicators;
        IOptions options;
        public List<GameObject> markers = new List<GameObject>();
		protected override void OnSetup (PSYParams param)
		{
			options = param.Get<IOptions> ();
            // The indicator preview is initialised once here; FillData and Toggle then reapply the
            // options to it.
            indicators.Init();
        }
		protected override void FillData (bool first = false)
		{
			indicators.ApplyOptions(options);
            // The toggle states are read from the options only on the first fill; later calls only
            // refresh the preview.
            if (!first)
				return;
			lines[0].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.Nick);
			lines [1].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.Flag);
			lines [2].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.HP);
			lines [3].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.Level);
			lines [4].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.Class);
			lines [5].item.view.isSelectedOnStart = options.GetMarker(UnitMarkerType.UnitName);
		}
		protected override void Toggle (int index, bool selected)
		{
			base.Toggle (index, selected);
			// The base handles the toggle first, so the preview is refreshed only after that
			// handling.
			indicators.ApplyOptions(options);
		}
	}

	public class PanelSettingsSound : PanelSettings
	{
		IOptions options;
		protected override void OnSetup (PSYParams param)
		{
			options = param.Get<IOptions> ();
		}
		protected override void FillData (bool first = false)
		{
			// Each of the four slider lines gets its volume value for one sound channel.
			lines [0].item.Setup (PSYParams.New (options.GetSoundVolume (GameSettingsParameter.MasterVolume)));
			lines [1].item.Setup (PSYParams.New (options.GetSoundVolume (GameSettingsParameter.EffectsVolume)));
			lines [2].item.Setup (PSYParams.New (options.GetSoundVolume (GameSettingsParameter.MusicVolume)));
			lines [3].item.Setup (PSYParams.New (options.GetSoundVolume (GameSettingsParameter.SpeechVolume)));
		}
	}

}
