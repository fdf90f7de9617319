// Stand-in for the Google Analytics v4 plug-in: prints each hit with its tracking code. Nothing is
// sent.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public string androidTrackingCode, bundleIdentifier, productName;
    public bool enableAdId;

    public void StartSession() { Debug.Log("Analytics " + androidTrackingCode + ": session started for " + bundleIdentifier); }
    public void LogScreen(string title) { Debug.Log("Analytics " + androidTrackingCode + ": screen " + title); }
    public void LogEvent(EventHitBuilder builder)
    {
        // Only prints the hit; the plug-in sends it to Google Analytics.
        Debug.Log("Analytics " + androidTrackingCode + ": event " + builder.category + "," + builder.action + "," + builder.label + "," + builder.value);
    }
}

public class EventHitBuilder
{
    internal string category, action, label;
    internal long value;

    public EventHitBuilder SetEventCategory(string category) { this.category = category; return this; }
    public EventHitBuilder SetEventAction(string action) { this.action = action; return this; }
    public EventHitBuilder SetEventLabel(string label) { this.label = label; return this; }
    public EventHitBuilder SetEventValue(long value) { this.value = value; return this; }
}
