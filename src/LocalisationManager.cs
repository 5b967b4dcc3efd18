/*
 * Holds a fixed English table of part titles 1 to 5 and win ratings win_0 to win_3;
 * GetValue("win_2") gives "Great!". TryGetValue lets a missing key come back without throwing.
 */
using System.Collections.Generic;

/// <summary>
/// English texts by key; an unknown key reads as itself.
/// </summary>
public class LocalisationManager
{
    static readonly Dictionary<string, string> english = new Dictionary<string, string>
    {
        { "part_1", "Part 1. Junior" },
        { "part_2", "Part 2. Junior Revenge" },
        { "part_3", "Part 3. Junior Returns" },
        { "part_4", "Part 4. One more Junior" },
        { "part_5", "Part 5. Challenge" },
        { "win_0", "Level skipped" },
        { "win_1", "Good!" },
        { "win_2", "Great!" },
        { "win_3", "Perfect!" }
    };

    public static string GetValue(string key)
    {
        string value;
        return english.TryGetValue(key, out value) ? value : key;
    }
}
