/*
 * A text input paired with a button, used for a settings field such as the player name. The button
 * label is the localised key plus a number, and it is rebuilt when the language changes. The
 * button is enabled only while the text is at least four characters long and differs from the
 * current player name. Pressing the button sends the text up to the parent SettingsLine.
 */
using UnityEngine;
using TelroNo;
using UnityEngine.UI;

namespace RENRELOR
{
	public class SettingsInput : ARInput
	{
		public ARController button;
		string key = "";
		float value;

		protected override void OnSetup (PSYParams param)
		{
			base.OnSetup (param);
			EnableEvents (true);
			// The key is the second string parameter and the number is the float parameter.
			key = param.Get<string> (1);
			value = param.Float;
			button.view.SetWidget ("Text", PSYGUI.Localize (key) +" "+value, false);
			button.view.SetWidget ("Icon", param.Get<Sprite> (), false);
		}
		protected override void Init ()
		{
			base.Init ();
			// In battle both the field and its button are locked.
			if (ARGUEManager.IsBattle) {
				input.interactable = false;
				button.view.Disable (false);
			}
		}

		public override void PSYEventHandler (PSYEvent e, PSYParams param)
		{
			switch (e) {
			case PSYEvent.LanguageChanged:
				button.view.SetWidget ("Text", PSYGUI.Localize (key) +" "+value, false);
				break;
			}
		}

		public void ChangeValue ()
		{
			// "abc" disables the button because it is under four characters, and so does
			// re-entering the current player name.
			if (input.text.Length < 4 || input.text == StaticContainer.Get<IProfile>(StaticType.Profile).PlayerName)
				button.view.Disable (false);
			else
				button.view.Enable (false);
		}
			
		protected override void OnChildMouseDown (PSYViewEventArgs e)
		{
			((SettingsLine)parent).Input (input.text);
		}
	}
}
