namespace RENRELOR
{
    /// <summary>
    /// Printer shows values of this type by their Name.
    /// </summary>
    public interface IUIUnit
    {
        int ID { get; }
        string Name { get; }
        bool IsDestroyed { get; }
    }
}
