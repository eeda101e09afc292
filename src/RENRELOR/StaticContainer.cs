/*
 * A static registry with one IStatic per StaticType. Services fill and clear slots through Set.
 * Readers use the typed properties, which cast what Get returns.
 */
using System.Collections.Generic;

namespace RENRELOR
{
    /// <summary>
    /// Keeps one service per StaticType.
    /// </summary>
    public static class StaticContainer
    {
        /// <summary>
        /// One slot per type; registering again overwrites the slot.
        /// </summary>
        private static readonly Dictionary<StaticType, IStatic> instances = new Dictionary<StaticType, IStatic>();

        public static IBattleController BattleController { get { return Get<IBattleController>(StaticType.BattleController); } }
        public static IConnector Connector { get { return Get<IConnector>(StaticType.Connector); } }
        public static IGameManager GameManager { get { return Get<IGameManager>(StaticType.GameManager); } }
        public static ILocalization Localization { get { return Get<ILocalization>(StaticType.Localization); } }
        public static IMainCamera MainCamera { get { return Get<IMainCamera>(StaticType.MainCamera); } }
        public static IOptions Options { get { return Get<IOptions>(StaticType.Options); } }
        public static IUI UI { get { return Get<IUI>(StaticType.UI); } }
        public static IMainData MainData { get { return Get<IMainData>(StaticType.MainData); } }
        public static IMaster Master { get { return Get<IMaster>(StaticType.Master); } }
        public static IProfile Profile { get { return Get<IProfile>(StaticType.Profile); } }
        public static IStatistics Statistics { get { return Get<IStatistics>(StaticType.Statistics); } }

        public static void Set(StaticType type, IStatic instance)
        {
            // Null removes the entry rather than storing null, so Get falls back for that type.
            if (instance == null)
            {
                instances.Remove(type);
            }
            else
            {
                instances[type] = instance;
            }
        }

        public static IStatic Get(StaticType type)
        {
            IStatic instance;
            // A missing type gets a new EmptyStatic on each call, so this overload does not return
            // null.
            return instances.TryGetValue(type, out instance) ? instance : new EmptyStatic(type);
        }

        public static T Get<T>(StaticType type) where T : class
        {
            // The as cast yields null when the stored object does not implement T. Callers such as
            // PlayerListController therefore test the typed properties for null.
            return Get(type) as T;
        }
    }
}
