using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// The AppsFlyer service: hands the game's events to the AppsFlyer SDK.
    /// </summary>
    public class AppsFlyerImpl : StaticBehaviour, IAppsFlyerImpl
    {
        public override StaticType StaticType { get { return StaticType.AppsFlyer; } }

        public void TrackRichEvent(string eventName, Dictionary<string, string> eventValues)
        {
            global::AppsFlyer.trackRichEvent(eventName, eventValues);
        }
    }
}
