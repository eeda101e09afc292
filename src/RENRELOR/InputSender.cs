namespace RENRELOR
{
    /// <summary>
    /// Members take implicit values from 0, Archive first.
    /// </summary>
    public enum InputSender
    {
        Archive,
        Device,
        Touch
    }
}
