// Stand-in for the Upsight SDK: no ad server, no fill. Requests are logged and answered on a later
// frame with the SDK's failure events.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Upsight
{
	/// <summary>
	/// Only logs the token: the secret and GCM project number are ignored, whereas the Upsight
	/// plugin hands all three to its native SDK to start a session.
	/// </summary>
	public static void init(string token, string secret, string gcmProjectNumber) { Debug.Log("Upsight: initialised " + token); }
	public static void requestAppOpen() { Host.Later(() => UpsightManager.Raise(UpsightManager.openRequestFailedEvent, "offline")); }
	public static void sendContentRequest(string placementID, bool showsOverlayImmediately, bool shouldAnimate, Dictionary<string, object> customDimensions) {
		Debug.Log("Upsight: content request " + placementID);
		Host.Later(() => { if (UpsightManager.contentRequestFailedEvent != null) UpsightManager.contentRequestFailedEvent(placementID, "no fill"); });
	}
	public static void preloadContentRequest(string placementID, Dictionary<string, object> customDimensions) {
		Debug.Log("Upsight: preload " + placementID);
		Host.Later(() => { if (UpsightManager.contentPreloadFailedEvent != null) UpsightManager.contentPreloadFailedEvent(placementID, "no fill"); });
	}
}

public static class UpsightManager
{
	public static Action<Dictionary<string, object>> openRequestSucceededEvent;
	public static Action<string> openRequestFailedEvent;
	public static Action<string> contentWillDisplayEvent;
	public static Action<string> contentDidDisplayEvent;
	public static Action<string> contentRequestLoadedEvent;
	public static Action<string, string> contentRequestFailedEvent;
	public static Action<string> contentPreloadSucceededEvent;
	public static Action<string, string> contentPreloadFailedEvent;
	public static Action<string, string> contentDismissedEvent;
	internal static void Raise(Action<string> e, string arg) { if (e != null) e(arg); }
}
