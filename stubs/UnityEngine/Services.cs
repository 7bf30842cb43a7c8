// Stand-in for Unity's service APIs (not Unity's code): Unity Ads, Social (local user and leaderboards) and
// Analytics. Each records what it was asked and prints one line; nothing leaves the machine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }
    public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        // Stand-in records: the placements shown (banners too), and the reply a shown ad gives, Finished unless a test sets another.
        public static readonly List<string> Shown = new List<string>();
        public static ShowResult Reply = ShowResult.Finished;

        public static void Initialize(string gameId) { isInitialized = true; Console.WriteLine("Ads: initialized " + gameId); }
        /// <summary>
        /// Every placement counts as ready once initialized here, while Unity Ads reports a
        /// placement ready only after an ad has loaded for it.
        /// </summary>
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show(string placementId) => Show(placementId, null);
        /// <summary>
        /// No ad plays: the callback runs at once with Reply, where Unity Ads calls it when the
        /// shown ad closes.
        /// </summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Shown.Add(placementId ?? "");
            Console.WriteLine($"Ads: showed {placementId ?? "default"} -> {Reply}");
            showOptions?.resultCallback?.Invoke(Reply);
        }

        public static class Banner
        {
            public static void Show(string placementId) { Shown.Add(placementId ?? ""); Console.WriteLine("Ads: banner " + (placementId ?? "default")); }
        }

        internal static void Reset() { isInitialized = false; Shown.Clear(); Reply = ShowResult.Finished; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string id { get; } }
    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
    public interface IScore
    {
        long value { get; }
        string userID { get; }
        int rank { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        sealed class LocalUser : ILocalUser
        {
            public string id => "local";
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback) { authenticated = true; Console.WriteLine("Social: local user authenticated"); callback?.Invoke(true); }
        }
        sealed class Score : IScore
        {
            public long value { get; set; }
            public string userID { get; set; }
            public int rank { get; set; }
        }

        static readonly LocalUser s_user = new LocalUser();
        // Stand-in records: best score per board and user, and the screens opened ("leaderboard", "achievements").
        static readonly Dictionary<string, Dictionary<string, long>> s_boards = new Dictionary<string, Dictionary<string, long>>();
        public static readonly List<string> OpenedUI = new List<string>();

        public static ILocalUser localUser => s_user;
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!s_user.authenticated) { Console.WriteLine("Social: score not reported (not authenticated)"); callback?.Invoke(false); return; }
            if (!s_boards.TryGetValue(board, out var best)) s_boards[board] = best = new Dictionary<string, long>();
            if (!best.TryGetValue(s_user.id, out long old) || score > old) best[s_user.id] = score;
            Console.WriteLine($"Social: reported {score} to {board}");
            callback?.Invoke(true);
        }
        public static void LoadScores(string leaderboardID, Action<IScore[]> callback)
        {
            s_boards.TryGetValue(leaderboardID, out var best);
            var scores = (best ?? new Dictionary<string, long>()).OrderByDescending(p => p.Value)
                .Select((p, i) => (IScore)new Score { userID = p.Key, value = p.Value, rank = i + 1 }).ToArray();
            Console.WriteLine($"Social: loaded {scores.Length} score(s) of {leaderboardID}");
            callback?.Invoke(scores);
        }
        public static void ShowLeaderboardUI() { OpenedUI.Add("leaderboard"); Console.WriteLine("Social: leaderboard opened"); }
        public static void ShowAchievementsUI() { OpenedUI.Add("achievements"); Console.WriteLine("Social: achievements opened"); }
        internal static void Reset() { s_user.authenticated = false; s_boards.Clear(); OpenedUI.Clear(); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // Stand-in record: the custom events sent, in order.
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> Events = new List<KeyValuePair<string, IDictionary<string, object>>>();
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Events.Add(new KeyValuePair<string, IDictionary<string, object>>(customEventName, eventData));
            Console.WriteLine("Analytics: " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
        }
    }
}
