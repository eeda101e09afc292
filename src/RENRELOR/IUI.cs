namespace RENRELOR
{
    public interface IUI : IStatic
    {
    }
}
