/*
 * Defines an asset whose serializable entries pair a name and ID with a step count, plus a plain
 * id/steps record.
 */
using UnityEngine;

public class AchievementMap : ScriptableObject {
    [System.Serializable]
    public class AchievementEntry

    {
        public string Name, ID;
        public int countOfSteps;
    }
}
public class AchievementData
{
    public string id;
    public int steps;
    public AchievementData(string id, int steps)
    {
        this.id = id;
        this.steps = steps;
    }
}
