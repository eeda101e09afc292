/*
 * Base for services. Awake registers the instance in StaticContainer under its StaticType, and
 * OnDestroy clears that slot. Events are relayed through one private Sender, so subscribers added
 * here are the ones Event reaches. Reaction does nothing unless a subclass overrides it.
 */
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
				// Fixed to false for real services, unlike the EmptyStatic that StaticContainer
				// returns for empty slots.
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
			// Clears the type's slot, whichever instance it currently holds.
			StaticContainer.Set(this.StaticType, null);
		}
		#endregion [IStatic]


		#region [ISender]
		private readonly Sender sender = new Sender();
		public string Description
		{
			// A Profile on an object named Main gives "[Profile] Main". Setting the description
			// renames the game object.
			get { return "[" + GetType().Name + "] " + name; }
			set { name = value; }
		}
		public List<ISubscriber> Subscribers { get { return sender.Subscribers; } }
		public void AddSubscriber(ISubscriber subscriber) { sender.AddSubscriber(subscriber); }
		public void RemoveSubscriber(ISubscriber subscriber) { sender.RemoveSubscriber(subscriber); }
		public void Event(Message message, params object[] parameters) { sender.Event(message, parameters); }
		#endregion [ISender]


		#region [ISubscriber]
		public virtual void Reaction(Message message, params object[] parameters)
		{
		}
		#endregion [ISubscriber]

		protected virtual void Awake()
		{
			// A later Awake with the same StaticType replaces the earlier registration.
			SaveInstance();
		}

		protected virtual void OnDestroy()
		{
			DeleteInstance();
		}
    }
}
