namespace RENRELOR
{
    /// <summary>
    /// A setting with a value from 0 to 1, as the volume rows are.
    /// </summary>
    public class SettingsSlider : ARController
    {
        protected override void OnSetup(PSYParams param)
        {
            view.SetWidget("Slider", param.Float, false);
        }

        public void Slide(float value)
        {
            view.SetWidget("Slider", value, false);
            ((SettingsLine)parent).SliderChanged(view.index, value);
        }
    }
}
