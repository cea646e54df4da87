// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad server, no fill. It
// initialises, logs each request and never has an ad ready.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool allowPrecache;
		public static void Initialize(string appId, bool testMode) { Debug.Log("UnityAds: initialised " + appId + (testMode ? " (test mode)" : "")); }
		public static bool isReady() { return false; }
		public static void Show(string zoneId, ShowOptions options) {
			Debug.Log("UnityAds: show " + zoneId + ": no ad ready");
			if (options != null && options.resultCallback != null) Host.Later(() => options.resultCallback(ShowResult.Failed));
		}
	}
}
