namespace RENRELOR
{
    public enum PSYAnimationEvent
    {
        Open,
        Enable
    }
}
