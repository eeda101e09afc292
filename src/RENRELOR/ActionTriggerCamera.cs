/*
 * On Apply, hides the trigger through the base class, then sends its message with camera
 * parameters to the trigger system.
 */
using UnityEngine;
using RENRELOR;

namespace RENRELOR
{
    public class ActionTriggerCamera : ActionTrigger
    {
        [SerializeField]
        private Transform moveTarget;

        [SerializeField]
        private Transform lookTarget;

        [SerializeField]
        private float focusSpeed = 3f;

        protected override void Apply()
        {
            base.Apply();
            // The array order is fixed: look target, move target, timer, delay, focus speed.
            StaticType.TriggerSystem.Instance<ITriggerSystem>().TriggerApplied(message, new object[]
            {
        this.lookTarget,
        this.moveTarget,
        this.timer,
        this.delay,
        this.focusSpeed
            });
        }
    }
}
