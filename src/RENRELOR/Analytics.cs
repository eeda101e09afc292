/*
 * Counts app launches and sends a one-time event to a tracking service once the player is past a
 * set launch count and level. Awake registers the instance in the static container and keeps it
 * across scene loads. Start stores the incremented launch count in PlayerPrefs and passes it to
 * CheckRetension. It also keeps a subscriber list that Event forwards messages to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class Analytics : MonoBehaviour, IAnalytics, IStatic, ISender, ISubscriber
    {
        private List<ISubscriber> subscribers;

        public bool IsEmpty { get { return false; } }
        public StaticType StaticType { get { return StaticType.Analytics; } }

        public void SaveInstance() { StaticContainer.Set(StaticType, this); }
        public void DeleteInstance() { StaticContainer.Set(StaticType, null); }

        public string Description
        {
            get
            {
                return "[Analytics] " + name;
            }
            set
            {
                name = value;
            }
        }

        public List<ISubscriber> Subscribers
        {
            get
            {
                if (subscribers == null)
                    subscribers = new List<ISubscriber>();
                return subscribers;
            }
        }

        public void AddSubscriber(ISubscriber subscriber)
        {
            if (Subscribers.Contains(subscriber))
                return;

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

        public void Reaction(Message message, params object[] parameters)
        {
            switch (message)
            {
                
            }
        }

        private void Awake()
        {
            SaveInstance();
            DontDestroyOnLoad(this);
        }

        private void Start()
        {
            // The counter starts at 0, so the first launch stores 1.
            int enters = PlayerPrefs.GetInt("Retension", 0) + 1;
            PlayerPrefs.SetInt("Retension", enters);

            CheckRetension(enters);
        }

        private void CheckRetension(int enters)
        {
            // The flag is set once the event went out, so it is sent only once.
            bool sended = PlayerPrefs.GetInt("RetensionSended", 0) == 1;
            if (sended)
                return;

            // The event needs at least a third launch and a profile level of 5 or more. For
            // example, launch 3 at level 5 sends it, while level 4 waits for a later launch, since
            // the sent flag stays unset.
            if (enters <= 2)
                return;

            if (StaticType.Profile.Instance<IProfile>().LevelCalculator.Level <= 4)
                return;

            // The event carries the profile id as its only field.
            StaticType.AppsFlyer.Instance<IAppsFlyerImpl>().TrackRichEvent("af_purchase", new Dictionary<string, string>()
                        {
                            { "player_id", StaticType.Profile.Instance<IProfile>().ID.ToString() }
                        });
            PlayerPrefs.SetInt("RetensionSended", 1);
        }
    }
}
