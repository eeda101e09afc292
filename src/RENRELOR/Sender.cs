using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// A plain sender, such as a vehicle's HP system and weapon; the services and vehicles send
    /// through one.
    /// </summary>
    public class Sender : ISender
    {
		private List<ISubscriber> subscribers;
		public List<ISubscriber> Subscribers
		{
			get
			{
				if (subscribers == null)
				{
					subscribers = new List<ISubscriber>();
				}
				return subscribers;
			}
		}
		public void AddSubscriber(ISubscriber subscriber)
		{
			if (Subscribers.Contains(subscriber)) return;
			Subscribers.Add(subscriber);
		}
		public void RemoveSubscriber(ISubscriber subscriber)
		{
			Subscribers.Remove(subscriber);
		}
		public void Event(Message message, params object[] parameters)
		{
			for (int i = 0; i < Subscribers.Count; i++)
			{
				Subscribers[i].Reaction(message, parameters);
			}
		}
    }
}
