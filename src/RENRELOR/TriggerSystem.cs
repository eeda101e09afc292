namespace RENRELOR
{
    /// <summary>
    /// Hands a trigger's message and parameters on to the subscribers.
    /// </summary>
    public class TriggerSystem : StaticBehaviour, ITriggerSystem
    {
        public override StaticType StaticType { get { return StaticType.TriggerSystem; } }

        public void TriggerApplied(Message message, object[] parameters)
        {
            Event(message, parameters);
        }
    }
}
