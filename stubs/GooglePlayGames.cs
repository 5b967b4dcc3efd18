// Stand-in for Google Play Games: Activate makes it the active Social platform; a local player
// signs in; achievement progress and steps are kept per id and logged; the UIs are logged.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesAchievement : Achievement
    {
        public int currentSteps;
    }

    public class PlayGamesPlatform : Local
    {
        public static bool DebugLogEnabled;
        public static PlayGamesPlatform Instance { get; internal set; } = new PlayGamesPlatform();

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public void SetDefaultLeaderboardForUI(string leaderboardId) { Debug.Log("Play Games: default leaderboard '" + leaderboardId + "'"); }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            if (!achievements.ContainsKey(achievementID)) achievements[achievementID] = new PlayGamesAchievement { id = achievementID };
            ((PlayGamesAchievement)achievements[achievementID]).currentSteps += steps;
            Debug.Log("Play Games: achievement '" + achievementID + "' at " + ((PlayGamesAchievement)achievements[achievementID]).currentSteps + " steps");
            if (callback != null) callback(true);
        }
    }
}
