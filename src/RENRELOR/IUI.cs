namespace RENRELOR
{
    public interface IUI : IStatic
    {
        void EnableListener(bool value);
    }
}
