// Stand-in for Google Analytics: the event call writes the event to Debug.Log.
using UnityEngine;

public static class GoogleAnalyticsV4
{
    public static void LogEvent(string category, string action, string label, long value)
    {
        Debug.Log($"analytics: {category} {action} {label} {value}");
    }
}
