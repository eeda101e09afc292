namespace RENRELOR
{
    /// <summary>
    /// parameters is a plain array, not params, so callers must pass an array.
    /// </summary>
    public interface ITriggerSystem : IStatic
    {
        void TriggerApplied(Message message, object[] parameters);
    }
}
