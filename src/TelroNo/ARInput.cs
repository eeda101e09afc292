using RENRELOR;
using UnityEngine.UI;

namespace TelroNo
{
    /// <summary>
    /// A controller over a text field: setup puts its first string in the field. Its events are
    /// off until the subclass turns them on.
    /// </summary>
    public class ARInput : ARController
    {
        public InputField input;

        protected override void Awake()
        {
            base.Awake();
            EnableEvents(false);
        }

        protected override void OnSetup(PSYParams param)
        {
            input.text = param.String;
        }
    }
}
