using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// A subscriber that also reports a position.
    /// </summary>
    public interface ISight : ISubscriber
    {
        Vector3 Position { get; }
    }
}
