// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms, with a local default platform
// that signs a local user in and keeps and logs reported achievements.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface IAchievement
    {
        string id { get; set; }
        double percentCompleted { get; set; }
        bool completed { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void LoadAchievements(Action<IAchievement[]> callback);
        IAchievement CreateAchievement();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
        void ShowLeaderboardUI();
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            if (callback != null) callback(true);
        }
    }

    public class Achievement : IAchievement
    {
        public string id { get; set; }
        public double percentCompleted { get; set; }
        public bool completed { get { return percentCompleted >= 100; } }
    }

    public class Local : ISocialPlatform
    {
        readonly LocalUser user = new LocalUser();
        protected readonly Dictionary<string, Achievement> achievements = new Dictionary<string, Achievement>();

        public virtual ILocalUser localUser { get { return user; } }
        public void LoadAchievements(Action<IAchievement[]> callback) { callback(achievements.Values.Cast<IAchievement>().ToArray()); }
        public IAchievement CreateAchievement() { return new Achievement(); }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Entry(achievementID).percentCompleted = Math.Max(Entry(achievementID).percentCompleted, progress);
            Debug.Log("Social: achievement '" + achievementID + "' at " + progress + "%");
            if (callback != null) callback(true);
        }

        protected Achievement Entry(string id)
        {
            if (!achievements.ContainsKey(id)) achievements[id] = new Achievement { id = id };
            return achievements[id];
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Debug.Log("Social: score " + score + " reported to '" + board + "'");
            if (callback != null) callback(true);
        }

        public void ShowAchievementsUI() { Debug.Log("Social: achievements UI"); }
        public void ShowLeaderboardUI() { Debug.Log("Social: leaderboard UI"); }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Unity's Social also has ReportProgress, LoadUsers, LoadScores and more, but this stub
    /// forwards only these calls to Active, so progress has to go through Active.ReportProgress.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active = new Local();
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static IAchievement CreateAchievement() { return Active.CreateAchievement(); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
    }
}
