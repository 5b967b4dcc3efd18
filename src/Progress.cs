/*
 * Persists game progress in PlayerPrefs through static accessors: tale and award flags stored as
 * 1, counters, rating and notification settings, integer resources, time strings, and per-stage,
 * per-level open, star, best-score and coin entries under keys built as "stage_" + stage + field +
 * level. Init must run before SaveLevel or TotalStars with a stage, because both index totalStars
 * slots that only Init adds. SaveLevel updates one level's keys and recomputes the cached totals.
 * Clear wipes everything except tale flags and the ads value, then re-runs Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class Progress {

    /// <summary>
    /// Returns true only when the stored value is exactly 1; a missing key reads as 0, so a tale
    /// that was never set reports false.
    /// </summary>
    public static bool GetTale(int i)
    {
        if (PlayerPrefs.GetInt("tale" + i) == 1)
        {

            return true;

        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Only ever writes 1; a flag is cleared only by the DeleteAll in Clear, and Clear writes back
    /// the tales that were set.
    /// </summary>
    public static void SetTale(int i)
    {

        PlayerPrefs.SetInt("tale" + i, 1);
    }
    /// <summary>
    /// Same exactly-1 rule as GetTale, under "award" + i keys; Clear does not preserve these.
    /// </summary>
    public static bool GetAward(int i)
    {
        if (PlayerPrefs.GetInt("award" + i) == 1)
        {

            return true;

        }
        else
        {
            return false;
        }
    }
    public static void SetAward(int i)
    {

        PlayerPrefs.SetInt("award" + i, 1);
    }

    /// <summary>
    /// Increments the integer stored under the caller's key; a missing key reads as 0, so the first
    /// call stores 1 and the second stores 2.
    /// </summary>
    public static void SetCounter(string name)
    {

        PlayerPrefs.SetInt(name, PlayerPrefs.GetInt(name) + 1);
    }
    public static int GetCounter(string name)
    {

        return PlayerPrefs.GetInt(name);
    }
    /// <summary>
    /// Stored as 1 for true and 0 for false; any other stored value also reads as false.
    /// </summary>
    public static bool Rated
    {
        get
        {
            if (PlayerPrefs.GetInt("rated") == 1)
            {
                return true;
            }
            else
            {

                return false;
            }
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("rated", 1);
            }
            else
            {
                PlayerPrefs.SetInt("rated", 0);
            }


        }
    }
    /// <summary>
    /// Raw integer under "rated_s", seeded to 0 by Init on first launch; writes have no range
    /// check.
    /// </summary>
    public static int RatedSkiped
    {
        get
        {
            return PlayerPrefs.GetInt("rated_s");
        }
        set
        {
            PlayerPrefs.SetInt("rated_s", value);
        }

    }

    /// <summary>
    /// Every get refreshes the backing field from PlayerPrefs, so the stored key is the source of
    /// truth and the field only mirrors the last read or write.
    /// </summary>
    static int coins;
    public static int Coins
    {
        get
        {
            coins = PlayerPrefs.GetInt("coins");
            return coins;
        }
        set
        {

            // Negative values are ignored entirely, so neither the field nor the stored key
            // changes; for example, Coins = -5 leaves a stored 40 at 40.
            if (value >= 0)
            {
                coins = value;
                PlayerPrefs.SetInt("coins", coins);
            }
        }
    }
    static int energy;
    public static int Energy
    {
        get
        {
            energy = PlayerPrefs.GetInt("energy");
            return energy;
        }
        set
        {

            // Unlike Coins, the write below also runs for a negative value, storing whatever the
            // field last held from a get or set in this session (0 if neither has happened).
            if (value >= 0)
            {

                energy = value;
            }
            PlayerPrefs.SetInt("energy", energy);


        }
    }

    static int alarmy;
    public static int Alarmy
    {
        get
        {
            alarmy = PlayerPrefs.GetInt("alarmy");
            return alarmy;
        }
        set
        {
            // Same rule as Energy: a negative value keeps the cached field, and that cached value
            // is written back.
            if (value >= 0)
            {
                alarmy = value;
            }
            PlayerPrefs.SetInt("alarmy", alarmy);
        }
    }

    static int isAlarmyAvailable;
    public static bool IsAlarmyAvailable
    {
        get
        {
            if (PlayerPrefs.GetInt("isAlarmyAvailable") == 1)
            {
                return true;
            }
            else
            {
                return false;
            }

        }
        set
        {
            if (value)
            {

                PlayerPrefs.SetInt("isAlarmyAvailable", 1);
            }
            else
            {

                PlayerPrefs.SetInt("isAlarmyAvailable", 0);
            }

        }
    }
    /// <summary>
    /// The four time properties share one pattern: the setter stores the string as given without
    /// parsing, and the getter re-reads it; Init seeds each one with an empty string.
    /// </summary>
    static string time;
    public static string Time
    {
        get
        {
            time = PlayerPrefs.GetString("time");
            return time;
        }
        set
        {

            time = value;

            PlayerPrefs.SetString("time", time);


        }
    }

    static string  time2;
    public static string Time2
    {
        get
        {
            time2 = PlayerPrefs.GetString("time2");
            return time2;
        }
        set
        {
            
             time2 = value;

            PlayerPrefs.SetString("time2", time2);


        }
    }
    static string time1;
    public static string Time1
    {
        get
        {
            time1 = PlayerPrefs.GetString("time1");
            return time1;
        }
        set
        {
           
           time1 = value;

            PlayerPrefs.SetString("time1", time1);
            

        }
    }
    static string time0;
    public static string Time0
    {
        get
        {
            time0 = PlayerPrefs.GetString("time0");
            return time0;
        }
        set
        {
            
             time0 = value;

            PlayerPrefs.SetString("time0", time0);


        }
    }

    /// <summary>
    /// Written as given, with no range check; Clear reads this before DeleteAll and writes it back
    /// afterwards, so it survives a reset.
    /// </summary>
    static int ads;
    public static int Ads
    {
        get
        {
            ads = PlayerPrefs.GetInt("ads");
            return ads;
        }
        set
        {
            ads = value;
            PlayerPrefs.SetInt("ads", ads);
        }
    }

    /// <summary>
    /// Caches filled by CalculateScore and CalculateStars; totalStars is indexed by stage - 1, so
    /// stage 1 lives in slot 0.
    /// </summary>
    static int totalScore = 0;
    static List<int> totalStars = new List<int>();

    public static int Notification {
        get
        {
            return PlayerPrefs.GetInt("notification");
        }
        set
        {
            PlayerPrefs.SetInt("notification", value);
        }
    }


    #region TECH

    /// <summary>
    /// GameManager.instance must already exist, because both the first-launch block and the debug
    /// block read its fields.
    /// </summary>
    public static void Init() {
        // A missing "started" key reads as 0, so this block runs on a fresh install and again
        // after Clear's DeleteAll; it seeds energy and boosters from GameManager and opens level 1
        // of stages 1 to 5.
        if (PlayerPrefs.GetInt("started") == 0) {

            Debug.Log("Init Start Progress");

            PlayerPrefs.SetInt("started", 1);
            PlayerPrefs.SetInt("rated", 0);
            PlayerPrefs.SetInt("rated_s", 0);
            PlayerPrefs.SetInt("energy", GameManager.instance.countOfEnergy);
            PlayerPrefs.SetInt("alarmy", GameManager.instance.countOfStartBoosters);
            PlayerPrefs.SetInt("isAlarmyAvailable", 0);

            PlayerPrefs.SetInt("tale2", 0);
            PlayerPrefs.SetInt("tale3", 0);
            PlayerPrefs.SetInt("tale4", 0);
            PlayerPrefs.SetInt("tale5", 0);

            PlayerPrefs.SetString("time", string.Empty);
            PlayerPrefs.SetString("time0", string.Empty);
            PlayerPrefs.SetString("time1", string.Empty);
            PlayerPrefs.SetString("time2", string.Empty);

            PlayerPrefs.SetInt("notification", 0);
            PlayerPrefs.SetInt("ads", 0);

                InitStage(1);
                InitStage(2);
                InitStage(3);
                InitStage(4);
                InitStage(5);
            
        }


        // Runs on every Init call, not only the first: levels 31 to 45 of stages 2 to 4 are closed
        // and their stars and scores zeroed each time.
        for (int i = 31; i <= 45; i++)
        {
            PlayerPrefs.SetInt("stage_" + 2 + "_openLevel" + i, 0);
            
                PlayerPrefs.SetInt("stage_" + 2 + "_star1Level" + i, 0);
                PlayerPrefs.SetInt("stage_" + 2 + "_star2Level" + i, 0);
                PlayerPrefs.SetInt("stage_" + 2 + "_star3Level" + i, 0);
                PlayerPrefs.SetInt("stage_" + 2 + "_bestScoreLevel" + i, 0);
                PlayerPrefs.SetInt("stage_" + 2 + "_collectedCoinsLevel" + i, 0);
        }
        for (int i = 31; i <= 45; i++)
        {
            PlayerPrefs.SetInt("stage_" + 3 + "_openLevel" + i, 0);

            PlayerPrefs.SetInt("stage_" + 3 + "_star1Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 3 + "_star2Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 3 + "_star3Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 3 + "_bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + 3 + "_collectedCoinsLevel" + i, 0);
        }
        for (int i = 31; i <= 45; i++)
        {
            PlayerPrefs.SetInt("stage_" + 4 + "_openLevel" + i, 0);

            PlayerPrefs.SetInt("stage_" + 4 + "_star1Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 4 + "_star2Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 4 + "_star3Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + 4 + "_bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + 4 + "_collectedCoinsLevel" + i, 0);
        }
        // Appends five zero slots, one per stage, which CalculateStars then overwrites; each later
        // call, such as the one from Clear, appends five more.
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        totalStars.Add(0);
        // totalScore must be zeroed first because CalculateScore adds to it rather than assigning
        // it.
        totalScore = 0;
        CalculateScore(1);
        CalculateScore(2);
        CalculateScore(3);
        CalculateScore(4);
        CalculateScore(5);
        CalculateStars(1);
        CalculateStars(2);
        CalculateStars(3);
        CalculateStars(4);
        CalculateStars(5);

        // Debug mode saves each level with open set, which opens level i + 1 each time: stage 1
        // ends with levels 2 to 16 open and stages 2 to 4 with levels 2 to 31 open. The all-zero
        // star list leaves stars already stored as 1 untouched, and stage 5 gets only its tale
        // flag here.
        if (GameManager.instance.debugMode) { 
        List<int> stars = new List<int>();
        stars.Add(0);
        stars.Add(0);
        stars.Add(0);

            for (int i = 1; i <= 15; i++)
            {
                SaveLevel(1, i, true, stars, 0, 0);

            }

            for (int i = 1; i <= 30; i++)
            {
                SaveLevel(2, i, true, stars, 0, 0);

            }
            for (int i = 1; i <= 30; i++)
            {
                SaveLevel(3, i, true, stars, 0, 0);

            }
            for (int i = 1; i <= 30; i++)
            {
                SaveLevel(4, i, true, stars, 0, 0);

            }
            SetTale(2);
            SetTale(3);
            SetTale(4);
            SetTale(5);
        }
    }
    /// <summary>
    /// Marks stage 1's 15 levels and 30 levels of each of stages 2 to 5 as open with all three
    /// stars, zeroing best score and collected coins; totalScore and totalStars stay as they were
    /// until the next SaveLevel or Init recomputes them.
    /// </summary>
    public static void OpenAllProgress()
    {
        
        OpenStage(1, 15);
        OpenStage(2, 30);
        OpenStage(3, 30);
        OpenStage(4, 30);
        OpenStage(5, 30);
        
    }
    static void OpenStage(int stage, int levels)
    {

        for (int i = 1; i <= levels; i++)
        {
            // Writes each level's own open flag by number, unlike SaveLevel, which writes the open
            // flag of the following level.
            PlayerPrefs.SetInt("stage_" + stage + "_openLevel" + i, 1);

            PlayerPrefs.SetInt("stage_" + stage + "_star1Level" + i, 1);
            PlayerPrefs.SetInt("stage_" + stage + "_star2Level" + i, 1);
            PlayerPrefs.SetInt("stage_" + stage + "_star3Level" + i, 1);
            // These keys use the "_collectedCoinsLevel" suffix; the coins that SaveLevel stores
            // and LoadLevel reads are under "_coinsLevel" keys, which this loop does not touch.
            PlayerPrefs.SetInt("stage_" + stage + "_bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_collectedCoinsLevel" + i, 0);
        }


    }
    /// <summary>
    /// Opens level 1 and closes levels 2 to 30 of one stage, zeroing all stars and best scores;
    /// only levels 1 to 30 are touched.
    /// </summary>
    static void InitStage(int stage) {
        for (int i = 1; i <= 30; i++)
        {
            if (i == 1)
            {
                PlayerPrefs.SetInt("stage_" + stage + "_openLevel" + i, 1);
            }
            else {

                PlayerPrefs.SetInt("stage_" + stage + "_openLevel" + i, 0);
            }
            
            PlayerPrefs.SetInt("stage_" + stage + "_star1Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_star2Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_star3Level" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_bestScoreLevel" + i, 0);
            PlayerPrefs.SetInt("stage_" + stage + "_collectedCoinsLevel" + i, 0);
        }
    }
    /// <summary>
    /// SocialManager.instance must exist, since Reset is called on it before anything else.
    /// </summary>
    public static void Clear() {
        Debug.Log( "Progress Cleared");

        SocialManager.instance.Reset();

       // Tale flags and the ads value are captured before DeleteAll and written back after Init,
       // so apart from what Init seeds they are the only stored values that outlive a reset.
       bool[] tales = new bool[5]; 
        for (int i = 1; i <= 5; i++)
        {

            tales[i - 1] = GetTale(i);
        }


       int ads = Ads;

        // DeleteAll also removes "started", which makes the following Init run its first-launch
        // block again.
        PlayerPrefs.DeleteAll();
        Init();

        for (int i = 1; i <= 5; i++)
        {
            if (tales[i - 1])
            {

                SetTale(i);
            } }

        Ads = ads;

    }
    #endregion
    #region LEVEL
    /// <summary>
    /// Writes the open flag of level + 1, not of level itself, and stars must hold at least three
    /// entries. Example: SaveLevel(2, 5, true, {1, 0, 1}, 300, 10) sets stage_2_openLevel6 to 1 and
    /// stores star1 and star3 as 1 unless they are already 1. It stores star2 as 0 only if it was
    /// not already 1, raises best score and coins to 300 and 10 if those are higher, then rebuilds
    /// both totals.
    /// </summary>
    public static void SaveLevel(int stage, int level, bool open, List<int> stars, int bestScore, int coins)
    {
        int o = 0;
        if (open)
        {
            o = 1;
        }

        // Passing open as false writes 0 here, so it can close a following level that was open
        // before.
        PlayerPrefs.SetInt("stage_" + stage + "_openLevel" + (level + 1).ToString(), o);

        // A star stored as 1 is never overwritten, so an earned star persists even when a later
        // replay passes 0.
        if (PlayerPrefs.GetInt("stage_" + stage + "_star1Level" + level) != 1)
        {
            PlayerPrefs.SetInt("stage_" + stage + "_star1Level" + level, stars[0]);
        }
        if (PlayerPrefs.GetInt("stage_" + stage + "_star2Level" + level) != 1)
        {
            PlayerPrefs.SetInt("stage_" + stage + "_star2Level" + level, stars[1]);
        }
        if (PlayerPrefs.GetInt("stage_" + stage + "_star3Level" + level) != 1)
        {
            PlayerPrefs.SetInt("stage_" + stage + "_star3Level" + level, stars[2]);
        }
        // Best score and coins keep the highest value seen; equal or lower values are ignored.
        if (PlayerPrefs.GetInt("stage_" + stage + "_bestScoreLevel" + level) < bestScore)
        {
            PlayerPrefs.SetInt("stage_" + stage + "_bestScoreLevel" + level, bestScore);
        }
        if (PlayerPrefs.GetInt("stage_" + stage + "_coinsLevel" + level) < coins)
        {
            PlayerPrefs.SetInt("stage_" + stage + "_coinsLevel" + level, coins);
        }

        // Recomputes every stage, not only the saved one, reading 45 score keys and 90 star keys
        // per stage.
        totalScore = 0;
        CalculateScore(1);
        CalculateScore(2);
        CalculateScore(3);
        CalculateScore(4);
        CalculateScore(5);
        CalculateStars(1);
        CalculateStars(2);
        CalculateStars(3);
        CalculateStars(4);
        CalculateStars(5);
    }

    /// <summary>
    /// Adds the best scores of levels 1 to 45 of one stage into totalScore; the caller must reset
    /// totalScore to 0 first, or the sums accumulate across calls.
    /// </summary>
    static void CalculateScore(int stage) {
        int r = 0;
        for (int i = 1; i <= 45; i++)
        {

            int s = LoadLevel(stage, i, "score");
            r += s;
        }

        totalScore += r;
    }
    /// <summary>
    /// Adds the stored star flags of levels 1 to 30 exactly as stored, so with 0/1 values a stage
    /// totals at most 90; totalStars must already have a slot at stage - 1.
    /// </summary>
    static void CalculateStars(int stage) {

        int t = 0;
        for (int i = 1; i <= 30; i++)
        {
            
                t += PlayerPrefs.GetInt("stage_" + stage + "_star1Level" + i);
                t += PlayerPrefs.GetInt("stage_" + stage + "_star2Level" + i);
                t += PlayerPrefs.GetInt("stage_" + stage + "_star3Level" + i);
            
        }

        totalStars[stage - 1] = t;
    }

    /// <summary>
    /// Stage 0, the default, sums every slot in totalStars; any other value reads slot stage - 1,
    /// and a stage outside the list throws ArgumentOutOfRangeException.
    /// </summary>
    public static int TotalStars(int stage = 0) {
        
        int r = 0;
        if (stage != 0)
        {
            r = totalStars[stage - 1];
        }
        else {
            foreach (int item in totalStars)
            {

                r += item;

            }
        }
        
        return r;
    }

    /// <summary>
    /// Returns the sum cached by the last Init or SaveLevel, not a fresh read.
    /// </summary>
    public static int TotalScore() {

        return totalScore;
    }

    /// <summary>
    /// Counts open flags for levels 1 to 100, so the open levels need not be contiguous, and level
    /// 0's implicit open is not counted; right after InitStage the result is 1.
    /// </summary>
    public static int AvailableLevel(int stage)
    {
        int availableLevels = 0;


        for (int i = 1; i <= 100; i++)
        {

            if (LoadLevel(stage, i, "open") == 1)
            {
                availableLevels++;
            }
        }


        return availableLevels;
    }

    /// <summary>
    /// Selects a field by string: "open", "star1", "star2", "star3", "score" or "coins"; any other
    /// string, including one differing only in case, returns 0, and missing keys also read as 0.
    /// </summary>
    public static int LoadLevel(int stage, int level, string value) {

        if (value == "open")
        {
            int o = PlayerPrefs.GetInt("stage_" + stage + "_openLevel" + level);
            // Level 0 always reports open, so a check on the level before the first one passes.
            if (level == 0)
            {
                o = 1;
            }
            return o;
        }
        else
        {
            if (value == "star1")
            {

                return PlayerPrefs.GetInt("stage_" + stage + "_star1Level" + level);
            }
            else
            {
                if (value == "star2")
                {

                    return PlayerPrefs.GetInt("stage_" + stage + "_star2Level" + level);

                }
                else
                {

                    if (value == "star3") {
                        return PlayerPrefs.GetInt("stage_" + stage + "_star3Level" + level);

                    }
                    else
                    {

                        if (value == "score")
                        {

                            return PlayerPrefs.GetInt("stage_" + stage + "_bestScoreLevel" + level);
                        }
                        else
                        {
                            if (value == "coins")
                            {
                                return PlayerPrefs.GetInt("stage_" + stage + "_coinsLevel" + level);

                            }
                        }
                    }
                }
            }
        }
        return 0;
    }
    #endregion
}
