// Stand-in for the Steam client (SteamManager, Steamworks.NET) and its stats server: a plain one in memory that
// answers for this game at once and prints each stat and achievement it stores.
using System.Collections.Generic;

public static class SteamManager
{
    /// <summary>
    /// A field fixed at true, where SteamManager reports whether the Steam API started.
    /// </summary>
    public static bool Initialized = true;
}

namespace Steamworks
{
    public enum EResult { k_EResultOK = 1, k_EResultFail = 2, k_EResultInvalidParam = 8 }

    public struct CGameID
    {
        readonly ulong id;
        public CGameID(uint appId) { id = appId; }
        public static explicit operator ulong(CGameID gameID) { return gameID.id; }
    }

    public static class SteamUtils
    {
        public const uint appId = 480;
        public static uint GetAppID() { return appId; }
    }

    public struct UserStatsReceived_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserStatsStored_t { public ulong m_nGameID; public EResult m_eResult; }
    public struct UserAchievementStored_t { public ulong m_nGameID; public string m_rgchAchievementName; public uint m_nCurProgress, m_nMaxProgress; }

    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);
        static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();
        public static Callback<T> Create(DispatchDelegate func) { handlers.Add(func); return new Callback<T>(); }
        internal static void Post(T param) { foreach (DispatchDelegate h in handlers.ToArray()) h(param); }
    }

    public static class SteamUserStats
    {
        // What the server answers to the next StoreStats: a test may make it reject the values.
        public static EResult storeResult = EResult.k_EResultOK;
        static readonly Dictionary<string, int> stored = new Dictionary<string, int>(), changed = new Dictionary<string, int>();
        static readonly HashSet<string> achieved = new HashSet<string>(), unlocked = new HashSet<string>();

        public static bool RequestCurrentStats()
        {
            if (!SteamManager.Initialized) return false;
            Callback<UserStatsReceived_t>.Post(new UserStatsReceived_t { m_nGameID = SteamUtils.appId, m_eResult = EResult.k_EResultOK });
            return true;
        }

        public static bool GetStat(string name, out int data)
        {
            // Gives true, and 0 for a name never set, where Steam returns false for a stat the
            // game does not define.
            if (!changed.TryGetValue(name, out data)) stored.TryGetValue(name, out data);
            return true;
        }

        public static bool SetStat(string name, int data) { changed[name] = data; return true; }
        /// <summary>
        /// Accepts any name, where Steam returns false for an achievement the game does not define.
        /// </summary>
        public static bool SetAchievement(string name) { unlocked.Add(name); return true; }
        public static bool GetAchievement(string name, out bool achieved) { achieved = SteamUserStats.achieved.Contains(name); return true; }

        public static bool StoreStats()
        {
            EResult result = storeResult;
            if (result == EResult.k_EResultOK)
            {
                foreach (var stat in changed)
                {
                    stored[stat.Key] = stat.Value;
                    System.Console.WriteLine("Steam stored stat " + stat.Key + " = " + stat.Value);
                }
                foreach (string name in unlocked) System.Console.WriteLine("Steam stored achievement " + name);
                achieved.UnionWith(unlocked);
            }
            changed.Clear();
            var stores = new List<string>(unlocked);
            unlocked.Clear();
            Callback<UserStatsStored_t>.Post(new UserStatsStored_t { m_nGameID = SteamUtils.appId, m_eResult = result });
            if (result == EResult.k_EResultOK)
                foreach (string name in stores) Callback<UserAchievementStored_t>.Post(new UserAchievementStored_t { m_nGameID = SteamUtils.appId, m_rgchAchievementName = name });
            return true;
        }

        public static bool ResetAllStats(bool achievementsToo)
        {
            stored.Clear();
            changed.Clear();
            if (achievementsToo) { achieved.Clear(); unlocked.Clear(); }
            return true;
        }
    }
}
