namespace RENRELOR
{
    public enum Status
    {
        Locked,
        Bought
    }
}
