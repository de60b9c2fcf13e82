// Stand-in for the Flurry analytics SDK's agent. The analytics service is not rebuilt: each call writes
// what it would send with Debug.Log.
using UnityEngine;

public class FlurryAgent
{
    static FlurryAgent instance;
    public static FlurryAgent Instance { get { return instance ?? (instance = new FlurryAgent()); } }

    public void logEvent(string eventName) { Debug.Log("Flurry logEvent: " + eventName); }
    public void onEndSession() { Debug.Log("Flurry onEndSession"); }
}
