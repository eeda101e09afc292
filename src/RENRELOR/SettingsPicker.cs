/*
 * A row of option buttons for a settings picker. The buttons are created from a count, a selected
 * position and a label list, and are reused on later setups. A click reports the picker's
 * view.index and the clicked child's event index to the parent SettingsLine.
 */
using System;
using System.Collections.Generic;
using TelroNo;
using UnityEngine;
using UnityEngine.UI;

namespace RENRELOR
{
	public class SettingsPicker: ARController
	{
		public ARController prefab;
		[SerializeField]int spacing = 10;

		List<ARController> items = new List<ARController>();
				
		protected override void OnSetup (PSYParams param)
		{
            PSYDebug.Log(PSYDebug.Source.Temp, view, "SettingsPicker SETUP {0}", param.Int);
            List<string> labels = param.Get<List<string> >();
			for (int i = 0; i < param.Int; i++) {
				ARController child = null;
				// Buttons are created only when missing, so a later setup with the same count only
				// changes the selection and disabling; labels are not rewritten.
				if (items.Count <= i) {
					child = AddChild (prefab);
					items.Add (child);
					// Position i steps left by prefab width plus spacing: with width 100 and
					// spacing 10, i = 2 sits at x = -220. The index is reversed, so with 4 buttons
					// position 2 gets index 1.
					child.view.index = param.Int-i-1;
					child.transform.localPosition = new Vector3 (-(prefab.Rect.sizeDelta.x + spacing)*i, 0, 0);
					child.view.SetWidget ("Text", labels[i].Replace("~",""), false);
					// A leading "~" is removed from the text and disables the button.
					if (!string.IsNullOrEmpty (labels[i]) && labels[i][0] == '~')
						child.view.Disable(false);
				} else
					child = items [i];
				if (param.Get<int> (1) == i) {
					// Before the first setup completes, the selection is only marked for start;
					// after that it is selected directly.
					if (!setup)
						child.view.isSelectedOnStart=true;
					else
						child.view.Select (false);
				}
				if (string.IsNullOrEmpty (labels[i]))
					child.view.Disable (false);
			}
		}		
		protected override void OnChildClick (PSYViewEventArgs e)
		{
            PSYDebug.Log(PSYDebug.Source.Temp, "OnChildClick {0}", e.param);
            ((SettingsLine)parent).PickerClick (view.index, e.index);
		}
	}
}
