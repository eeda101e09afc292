/*
 * Keeps, for each EventId, its handlers sorted by order; Subscribe inserts each one in place and
 * Send calls them front to back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENRELOR
{
    /// <summary>
    /// Event bus by EventId: handlers run in their order (lower first, EventOrder.Last after all
    /// numbered ones), and those of one order in subscription order.
    /// </summary>
    public static class Dispatcher
    {
        public enum EventTargetType
        {
            Local
        }

        private static readonly Dictionary<EventId, List<KeyValuePair<int, Action<EventId, EventInfo>>>> handlers =
            new Dictionary<EventId, List<KeyValuePair<int, Action<EventId, EventInfo>>>>();

        public static void Subscribe(EventId id, Action<EventId, EventInfo> handler, int order = 0)
        {
            List<KeyValuePair<int, Action<EventId, EventInfo>>> list;
            if (!handlers.TryGetValue(id, out list))
            {
                list = new List<KeyValuePair<int, Action<EventId, EventInfo>>>();
                handlers.Add(id, list);
            }
            // Inserts before the first handler with a greater order, so equal orders keep
            // subscription order; with orders [0, 0, 5] a new 0 goes to index 2, and with none
            // greater, as for Last, it goes to the end.
            int index = list.FindIndex(pair => pair.Key > order);
            list.Insert(index < 0 ? list.Count : index, new KeyValuePair<int, Action<EventId, EventInfo>>(order, handler));
        }

        public static void Subscribe(EventId id, Action<EventId, EventInfo> handler, EventOrder order)
        {
            Subscribe(id, handler, (int)order);
        }

        public static void Unsubscribe(EventId id, Action<EventId, EventInfo> handler)
        {
            List<KeyValuePair<int, Action<EventId, EventInfo>>> list;
            // Removes every copy of the handler, since subscribing the same one twice adds it
            // twice; an unknown id does nothing.
            if (handlers.TryGetValue(id, out list)) list.RemoveAll(pair => pair.Value == handler);
        }

        public static void Send(EventId id, EventInfo info, EventTargetType target = EventTargetType.Local, int playerId = 0)
        {
            List<KeyValuePair<int, Action<EventId, EventInfo>>> list;
            if (!handlers.TryGetValue(id, out list)) return;
            // Walks a copy of the list, so a handler may subscribe or unsubscribe during Send
            // without breaking the loop; such changes apply from the next Send.
            foreach (KeyValuePair<int, Action<EventId, EventInfo>> pair in list.ToList()) pair.Value(id, info);
        }
    }
}
