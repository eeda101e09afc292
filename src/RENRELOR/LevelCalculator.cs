namespace RENRELOR
{
    /// <summary>
    /// Level is freely settable; nothing here checks its range.
    /// </summary>
    public class LevelCalculator
    {
        public int Level { get; set; }
    }
}
