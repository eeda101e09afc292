namespace RENRELOR
{
    /// <summary>
    /// Slomo takes the time scale first, then fadeIn, duration and fadeOut.
    /// </summary>
    public interface ITimeDispatcher : IStatic
    {
        bool Slomo(float timeScale, float fadeIn, float duration, float fadeOut);
        void StopSlomo();
    }
}
