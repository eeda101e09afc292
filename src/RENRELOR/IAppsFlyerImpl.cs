/*
 * Service that passes a named event with string values to AppsFlyer.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    public interface IAppsFlyerImpl : IStatic
    {
        void TrackRichEvent(string eventName, Dictionary<string, string> eventValues);
    }
}
