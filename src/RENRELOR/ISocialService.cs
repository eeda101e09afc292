namespace RENRELOR
{
    /// <summary>
    /// Uid is a method, so it may be computed on each call.
    /// </summary>
    public interface ISocialService
    {
        string Uid();
    }
}
