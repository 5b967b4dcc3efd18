/*
 * Forwards a named event and its parameters to Unity Analytics as a custom event.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

public class AnalyticsSystem
{
    public static void Send(string name, Dictionary<string, object> parameters)
    {
        Analytics.CustomEvent(name, parameters);
    }
}
