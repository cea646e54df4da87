// Stand-in for the GoogleAnalyticsV3 plug-in: no analytics service; sessions, screens and events
// are logged.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession() { Debug.Log("GoogleAnalytics: session started"); }
	public void StopSession() { Debug.Log("GoogleAnalytics: session stopped"); }
	public void LogScreen(string title) { Debug.Log("GoogleAnalytics: screen " + title); }
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value) {
		Debug.Log("GoogleAnalytics: event " + eventCategory + "/" + eventAction + "/" + eventLabel + " " + value);
	}
}
