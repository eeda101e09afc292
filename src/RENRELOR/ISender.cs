using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// Event passes a message and its parameters to the subscribers.
    /// </summary>
    public interface ISender
    {
        List<ISubscriber> Subscribers { get; }
        void AddSubscriber(ISubscriber subscriber);
        void RemoveSubscriber(ISubscriber subscriber);
        void Event(Message message, params object[] parameters);
    }
}
