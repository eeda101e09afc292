using System;

namespace RENRELOR
{
    /// <summary>
    /// A controller that tells OnJoySelect when its view is selected, as a joystick does.
    /// </summary>
    public class ARController : PSYController
    {
        public event Action<ARController> OnJoySelect;

        internal override void ViewSelected(bool selected)
        {
            base.ViewSelected(selected);
            if (selected && OnJoySelect != null) OnJoySelect(this);
        }
    }
}
