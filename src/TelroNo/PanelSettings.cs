/*
 * Raises a SettingsChanged event for each row change, with the tab cast from the view's index
 * ahead of the row index and value, and refills the rows through FillData, which subclasses
 * override. FillData runs once with true from Init and again, with false, on each SettingsChanged
 * after setup.
 */
using System.Collections.Generic;
using RENRELOR;

namespace TelroNo
{
    /// <summary>
    /// A settings tab (its view index is the SettingsTab) made of rows. Its rows' pickers,
    /// sliders, cycles, inputs, toggles and buttons are handed on as SettingsChanged(tab, row,
    /// value); after a change the rows are filled again.
    /// </summary>
    public class PanelSettings : ARController
    {
        public List<SettingsLine> lines = new List<SettingsLine>();

        protected override void Init()
        {
            base.Init();
            // Only this first fill passes true; refills from the event handler use the default
            // false.
            FillData(true);
        }

        protected virtual void FillData(bool first = false)
        {
        }

        public virtual void PickerClick(int pickerIndex, int pickerValue)
        {
            Changed(pickerIndex, pickerValue);
        }

        public virtual void SliderChanged(int sliderIndex, float value)
        {
            Changed(sliderIndex, value);
        }

        public virtual void PickerCycled(int index, int value)
        {
            Changed(index, value);
        }

        public virtual void Input(int index, string text)
        {
            Changed(index, text);
        }

        public virtual void Button(int index)
        {
            Changed(index);
        }

        protected virtual void Toggle(int index, bool selected)
        {
            Changed(index, selected);
        }

        protected override void OnChildClick(PSYViewEventArgs e)
        {
            // Clicks on any other item kind are ignored here.
            switch (e.item)
            {
                case PSYItem.Toggle:
                    Toggle(e.index, e.controller.view.Selected);
                    break;
                case PSYItem.Button:
                    Button(e.index);
                    break;
            }
        }

        public override void PSYEventHandler(PSYEvent e, PSYParams param)
        {
            // The tab in the params is not checked, so a change raised by this panel or by another
            // tab refills these rows.
            if (e == PSYEvent.SettingsChanged && setup) FillData();
        }

        private void Changed(params object[] values)
        {
            // Button sends only the row index, with no value after it.
            PSYGUI.Event(PSYEvent.SettingsChanged, PSYParams.New((SettingsTab)view.index).Add(values));
        }
    }
}
