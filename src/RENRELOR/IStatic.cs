namespace RENRELOR
{
    /// <summary>
    /// Sender and subscriber at once; IsEmpty is true for EmptyStatic.
    /// </summary>
    public interface IStatic : ISender, ISubscriber
    {
        bool IsEmpty { get; }
        StaticType StaticType { get; }
        void SaveInstance();
        void DeleteInstance();
    }
}
