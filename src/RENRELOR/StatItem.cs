namespace RENRELOR
{
    /// <summary>
    /// A named integer statistic whose parameter and value are fixed by the constructor.
    /// </summary>
    public class StatItem : IUIStatItem
    {
        public StatItem(string parameter, int value)
        {
            Parameter = parameter;
            ValueInt = value;
        }

        public string Parameter { get; private set; }
        public int ValueInt { get; private set; }
    }
}
