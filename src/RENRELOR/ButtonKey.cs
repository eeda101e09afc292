namespace RENRELOR
{
    public enum ButtonKey
    {
        Cursor
    }
}
