// Stand-in for the AppLovin SDK: no ad server, no fill. Requests are logged, nothing is preloaded,
// and a show or preload is answered on a later frame with the "LOADFAILED" event sent to the
// listener object, as the SDK does.
using UnityEngine;

public static class AppLovin
{
	static string listener;
	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
	public static void InitializeSdk() { Debug.Log("AppLovin: initialised"); }
	static void Fail() {
		Host.Later(() => {
			GameObject go = listener == null ? null : GameObject.Find(listener);
			if (go != null) go.SendMessage("onAppLovinEventReceived", "LOADFAILED");
		});
	}
	public static void ShowInterstitial() { Debug.Log("AppLovin: show interstitial"); Fail(); }
	public static void PreloadInterstitial() { Debug.Log("AppLovin: preload interstitial"); Fail(); }
	public static bool HasPreloadedInterstitial() { return false; }
}
