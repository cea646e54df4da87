// Stand-in for the AdColony SDK: no ad server, no fill. Configure is logged, no zone ever has a
// video, and a show request is answered on a later frame by OnVideoFinished(false).
using UnityEngine;

public enum ADCVideoZoneType { None, Interstitial, V4VC }

public static class AdColony
{
	public delegate void VideoStartedDelegate();
	public delegate void VideoFinishedDelegate(bool ad_was_shown);
	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;

	public static void Configure(string app_version, string app_id, params string[] zone_ids) {
		Debug.Log("AdColony: configured " + app_id + " zones " + string.Join(",", zone_ids));
	}
	public static bool IsVideoAvailable(string zone_id) { return false; }
	public static bool ShowVideoAd(string zone_id) {
		Debug.Log("AdColony: show " + zone_id + ": no video");
		Host.Later(() => { if (OnVideoFinished != null) OnVideoFinished(false); });
		return false;
	}
}
