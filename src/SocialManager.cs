/*
 * Connects the game to Google Play Games through Unity's Social API as a singleton. Awake copies
 * the inspector's achievement entries into id/step-count records and, on Android, loads the
 * platform's achievements into a dictionary, adding locally created entries for configured ids the
 * platform did not return. Start activates the Play Games platform and authenticates after a
 * two-second real-time delay. Once the user is authenticated, Update loads and logs the
 * achievements once, and reporting and UI calls go through the active platform cast to
 * PlayGamesPlatform.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using System.Collections.Generic;
using UnityEngine.UI;

public class SocialManager : MonoBehaviour {
    public static SocialManager instance;
    public AchievementMap.AchievementEntry[] achievements;
    Dictionary<string, IAchievement> _achievementDict = new Dictionary<string, IAchievement>();
    readonly List<AchievementData> _achievements = new List<AchievementData>();
    public string boardID = string.Empty;
    void Awake()
    {
        instance = this;

        for (int i = 0; i < achievements.Length; i++)
        {


            _achievements.Add(new AchievementData(achievements[i].ID, achievements[i].countOfSteps));
        }

        if (Application.platform == RuntimePlatform.Android) {

            Social.LoadAchievements(onAchievementsLoadComplete);
        }
    }
    void onAchievementsLoadComplete(IAchievement[] achievements)
    {
        foreach (var i in achievements)
        {
            // Dictionary.Add throws if the loaded array repeats an id.
            _achievementDict.Add(i.id, i);
        }





        for (int i = 0; i < _achievements.Count; i++)
        {
            AchievementData achievement = _achievements[i];
            // Configured ids missing from the loaded set get an empty achievement object, so
            // getAchievement can still find them.
            if (!_achievementDict.ContainsKey(achievement.id))
            {
                IAchievement iAchievement = Social.CreateAchievement();
                iAchievement.id = achievement.id;
                _achievementDict.Add(iAchievement.id, iAchievement);
            }
        }
    }
    void Start() {
        PlayGamesPlatform.DebugLogEnabled = false;

        PlayGamesPlatform.Activate();




        StartCoroutine(c_Authenticate(2));


    }
    public void BT_Authenticate()
    {
        StartCoroutine(c_Authenticate(0.1f));
    }
    
    IEnumerator c_Authenticate(float time) {

        yield return new WaitForSecondsRealtime(time);

        Social.localUser.Authenticate(onProcessAuthentication);

    }
    /// <summary>
    /// Empty body; Progress.Clear calls it before wiping saved data.
    /// </summary>
    public void Reset()
    {

       

    }
    /// <summary>
    /// Cleared on the first authenticated frame, so achievements load only once per component.
    /// </summary>
    bool _update = true;
    void Update() {

        if (Social.localUser.authenticated && _update)
        {
            _update = false;

            Social.LoadAchievements(ProcessLoadedAchievements);
        }
    }
    void onProcessAuthentication(bool success)
    {
        Debug.Log("onProcessAuthentication: " + success);
    }
    public void onProcessAuthenticationAchievements(bool success)
    {
        Debug.Log("onProcessAuthentication: " + success);

        Social.ShowAchievementsUI();
        
    }
    void ProcessLoadedAchievements(IAchievement[] achievements)
    {
        if (achievements.Length == 0) {
            Debug.Log("Error: no achievements found");
        }
        else {
            Debug.Log("Got " + achievements.Length + " achievements");
        }

        foreach (var a in achievements) {
            print("ID: " + a.id);
            print("Completed: " + a.completed);
            print("Percent: " + a.percentCompleted);
        }
    }
    
    /// <summary>
    /// Needs Social.Active to be the Play Games platform, which Start activates, and an instance to
    /// supply boardID.
    /// </summary>
    public static void BT_ShowLiderboard() {


        ((Social.Active as PlayGamesPlatform)).SetDefaultLeaderboardForUI(instance.boardID);
        Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// When the user is not signed in, this authenticates first and opens the achievements UI from
    /// the callback whether or not sign-in succeeded.
    /// </summary>
    public static void ShowAchievements() {

        if (Social.localUser.authenticated)
        {

            Social.ShowAchievementsUI();
        }
        else {

            Social.localUser.Authenticate(instance.onProcessAuthenticationAchievements);
        }
    }




    public void ReportScore(long score) {

        Social.ReportScore(score, boardID, onReportProgressComplete);
    }
    public void ReportAchievemnt(string id) {

        if (Social.localUser.authenticated)
        {
            // A step count of 1 reports 100 percent completion, and any other count increments by
            // one step; the id must be among the configured entries, because getAchievementData
            // returns null otherwise.
            if (getAchievementData(id).steps == 1)
            {
                (Social.Active as PlayGamesPlatform).ReportProgress(id, 100, onReportProgressComplete);

            }
            else
            {
                ((Social.Active as PlayGamesPlatform)).IncrementAchievement(id, 1, onReportProgressComplete);

            }
        }
     


       
        
    }
    /// <summary>
    /// Linear search over the configured list; returns null when no entry matches.
    /// </summary>
    public AchievementData getAchievementData(string id)
    {
        for (int i = 0; i < _achievements.Count; i++)
        {
            AchievementData achievement = _achievements[i];
            if (achievement.id == id)
            {
                return achievement;
            }
        }
        return default(AchievementData);
    }
    /// <summary>
    /// The indexer throws KeyNotFoundException for ids that are not loaded, for example before the
    /// Android load completes or on other platforms.
    /// </summary>
    public IAchievement getAchievement(string id)
    {
        return _achievementDict[id];
    }

    void onReportProgressComplete(bool result) {
    }
}
