/*
 * Implements IStatic with no effect: every method is empty, IsEmpty is true so callers can tell it
 * apart, and Description shows its StaticType.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// What StaticContainer answers for a type that nothing registered: it ignores subscriptions
    /// and events.
    /// </summary>
    public class EmptyStatic : IStatic
    {
        private readonly StaticType staticType;

        public EmptyStatic(StaticType staticType)
        {
            this.staticType = staticType;
        }

        /// <summary>
        /// The setter drops the value, so Description stays fixed.
        /// </summary>
        public string Description { get { return "[Empty] " + staticType; } set { } }
        /// <summary>
        /// A new empty list on each read, so adding to it changes nothing.
        /// </summary>
        public List<ISubscriber> Subscribers { get { return new List<ISubscriber>(); } }
        public bool IsEmpty { get { return true; } }
        public StaticType StaticType { get { return staticType; } }

        public void AddSubscriber(ISubscriber subscriber) { }
        public void RemoveSubscriber(ISubscriber subscriber) { }
        public void Event(Message message, params object[] parameters) { }
        public void Reaction(Message message, params object[] parameters) { }
        public void SaveInstance() { }
        public void DeleteInstance() { }
    }
}
