using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    /// <summary>
    /// A service: registers under its StaticType in Awake and relays its events to its subscribers.
    /// </summary>
    public abstract class StaticBehaviour : MonoBehaviour, IStatic
    {
		#region [IStatic]
		public bool IsEmpty
		{
			get
			{
				return false;
			}
		}
		public abstract StaticType StaticType { get; }
		public void SaveInstance()
		{
			StaticContainer.Set(this.StaticType, this);
		}
		public void DeleteInstance()
		{
			StaticContainer.Set(this.StaticType, null);
		}
		#endregion [IStatic]


		#region [ISender]
		private List<ISubscriber> subscribers;
		public string Description
		{
			get { return "[" + GetType().Name + "] " + name; }
			set { name = value; }
		}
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
		#endregion [ISender]


		#region [ISubscriber]
		public virtual void Reaction(Message message, params object[] parameters)
		{
		}
		#endregion [ISubscriber]

		protected virtual void Awake()
		{
			SaveInstance();
		}

		protected virtual void OnDestroy()
		{
			DeleteInstance();
		}
    }
}
