using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// A setting that steps through its choices on each click, as the language row does.
    /// </summary>
    public class SettingsCycle : ARController
    {
        private List<string> choices = new List<string>();
        private int current;

        protected override void OnSetup(PSYParams param)
        {
            choices = param.Get<List<string>>();
            current = param.Int;
            view.SetWidget("Label", param.String, false);
            view.SetWidget("Text", choices[current], false);
        }

        protected override void OnViewClick()
        {
            current = (current + 1) % choices.Count;
            view.SetWidget("Text", choices[current], false);
            ((SettingsLine)parent).PickerCycled(current);
        }
    }
}
