// Stand-in for the Heyzap SDK: no ad server, no fill. Requests are logged, nothing is available,
// and show and fetch are answered on a later frame with "failed" and "fetch_failed".
using UnityEngine;

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	public static void start(string publisherId, int options) { Debug.Log("Heyzap: started " + publisherId); }
}

public static class HZInterstitialAd
{
	public delegate void AdDisplayListener(string state, string tag);
	static AdDisplayListener listener;
	public static void setDisplayListener(AdDisplayListener l) { listener = l; }
	static void Answer(string state, string tag) { Host.Later(() => { if (listener != null) listener(state, tag); }); }
	public static void show(string tag) { Debug.Log("Heyzap: show " + tag); Answer("failed", tag); }
	public static void fetch(string tag) { Debug.Log("Heyzap: fetch " + tag); Answer("fetch_failed", tag); }
	public static bool isAvailable(string tag) { return false; }
}
