namespace RENRELOR
{
    public interface IUnitHangar : IUIUnit
    {
        Status Status { get; }
    }
}
