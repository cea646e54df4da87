// Stand-in for the Chartboost SDK (ChartboostSDK): no ad server, no fill. Requests are logged,
// nothing is ever cached, and a show or cache request is answered on a later frame by
// didFailToLoadInterstitial, as the SDK answers when it has no ad.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public enum CBImpressionError { Internal, NoAdFound, NetworkFailure }

	public class CBLocation
	{
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public static CBLocation locationFromName(string name) { return new CBLocation(name); }
		public override string ToString() { return name; }
	}

	public class Chartboost : MonoBehaviour
	{
		public static event Action<CBLocation> didCacheInterstitial;
		public static event Action<CBLocation> didDisplayInterstitial;
		public static event Action<CBLocation> didCloseInterstitial;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;

		static void Fail(CBLocation location) {
			Host.Later(() => { if (didFailToLoadInterstitial != null) didFailToLoadInterstitial(location, CBImpressionError.NoAdFound); });
		}
		public static void showInterstitial(CBLocation location) { Debug.Log("Chartboost: show " + location); Fail(location); }
		public static void cacheInterstitial(CBLocation location) { Debug.Log("Chartboost: cache " + location); Fail(location); }
		public static bool hasInterstitial(CBLocation location) { return false; }
	}
}
