/*
 * A settings row that selects itself on hover and passes picker, slider and input events from its
 * control up to the parent PanelSettings. PickerCycled and Input add the row's own view.index; the
 * other two calls pass their indices unchanged.
 */
using System.Collections.Generic;
using TelroNo;
using UnityEngine;


namespace RENRELOR
{
	public class SettingsLine : ARController
	{
		public ARController item;

		protected override void Init ()
		{
			// MouseIn is removed from ignoreEvents before base.Init so that hover events reach
			// this row.
			ignoreEvents.Remove (PSYViewEvent.MouseIn);
			base.Init ();
		}
		public void SetItem (ARController item)
		{
			this.item = item;
		}
		protected override void OnViewMouseIn()
		{
			view.Select ();
		}
		protected override void OnChildMouseIn (PSYViewEventArgs e)
		{
			view.Select ();
		}
		public void PickerClick(int pickerIndex, int pickerValue){
			((PanelSettings)parent).PickerClick (pickerIndex, pickerValue);
		}
		public void SliderChanged(int sliderIndex, float value){
			((PanelSettings)parent).SliderChanged (sliderIndex, value);
		}
		public void PickerCycled(int value){
			((PanelSettings)parent).PickerCycled (view.index, value);
		}
		public void Input (string value)
		{
			((PanelSettings)parent).Input (view.index, value);
		}
	}
}
