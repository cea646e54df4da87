/*
 * Brings AdColony video ads into MGAdsManager. MGAdcolonyManager.Init maps each configured
 * placement name to an interstitial zone, configures the SDK with every zone id and registers the
 * singleton. MGAdcolonyListener reports a started video as displayed, and a finished one as
 * closed, or as an error when adWasShown is false; the placement name is always null. CacheAd does
 * nothing, so readiness is only what the SDK reports for the zone.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGAdcolonyListener : MonoBehaviour {

	public void Init() {
		AdColony.OnVideoStarted += OnVideoStarted;
		AdColony.OnVideoFinished += OnVideoFinished;
	}

	public void Clear() {
		AdColony.OnVideoStarted -= OnVideoStarted;
		AdColony.OnVideoFinished -= OnVideoFinished;
	}

	private void OnVideoStarted() {
		MGAdsManager.getInstance ().AdDisplayed (null, MGAdcolonyManager.getInstance ());
	}

	private void OnVideoFinished(bool adWasShown) {
		if (adWasShown) {
			MGAdsManager.getInstance ().AdClosed (null, MGAdcolonyManager.getInstance ());
		} else {
			MGAdsManager.getInstance ().AdError (null, MGAdcolonyManager.getInstance ());
		}
	}
}
public class MGAdcolonyManager : MGAdsNetwork {

	public string name = "Adcolony";
	private Dictionary<string, ADCVideoZone> zones = new Dictionary<string, ADCVideoZone> ();

	public MGAdcolonyManager() {

	}

	static MGAdcolonyManager _instance = null;

	public static MGAdcolonyManager getInstance() {
		if (_instance == null) {
			_instance = new MGAdcolonyManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config) {
		Debug.Log ("INIT ADCOLONY");
		List<string> zoneIds = new List<string> ();
		foreach (MGAdsConfig.AdColonyPlacement placement in config.adcolonyPlacements) {
			// A placement name listed twice keeps the later zone in the map, though both zone ids
			// go to Configure.
			zones [placement.MGplacement.name] = new ADCVideoZone (placement.ADplacement, ADCVideoZoneType.Interstitial);
			zoneIds.Add (placement.ADplacement);
		}
		AdColony.Configure ("1.0", config.adcolonyAppId, zoneIds.ToArray ());

		MGAdsManager.getInstance ().AddNetwork (this);
	}

	override public void ShowAd(MGAdsPlacementObject placement) {
		Debug.Log ("SHOW ADCOLONY");
		// isCached also requires the placement to be in zones, so the lookup below can't miss.
		if (!PlayerPrefs.HasKey ("access") && isCached (placement)) {
			AdColony.ShowVideoAd (zones [placement.name].zoneId);
		} else {
			MGAdsManager.getInstance ().AdError (placement.name, getInstance());
		}
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
	}

	override public bool isCached(MGAdsPlacementObject placement) {
		return zones.ContainsKey (placement.name) && AdColony.IsVideoAvailable (zones [placement.name].zoneId);
	}

	override public string GetName() {
		return name;
	}
}
