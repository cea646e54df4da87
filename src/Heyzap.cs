/*
 * Joins Heyzap interstitials to MGAdsManager. MGHeyzapManager.Init starts the SDK with
 * config.heyZapKey and registers the singleton. MGHeyzapListener.Init installs one display
 * listener that reports the states "show", "hide" and "failed" as AdDisplayed, AdClosed and
 * AdError, with the ad tag as placement name; every other state is only logged.
 */
using System;
using UnityEngine;

public class MGHeyzapListener : MonoBehaviour {

	public void Init() {
		HZInterstitialAd.AdDisplayListener listener = (string adState, string adTag) => {
			Debug.Log(adState + " " + adTag);
			if (adState.Equals("show") ) {
				// handle show
				MGAdsManager.getInstance ().AdDisplayed (adTag, MGHeyzapManager.getInstance());
			}
			if (adState.Equals("hide") ) {
				// handle hide
				MGAdsManager.getInstance ().AdClosed (adTag, MGHeyzapManager.getInstance());
			}
			if (adState.Equals("click") ) {
			}
			if (adState.Equals("failed") ) {
				// handle failed
				MGAdsManager.getInstance ().AdError (adTag, MGHeyzapManager.getInstance());
			}
			if (adState.Equals("available") ) {
			}
			if (adState.Equals("fetched_failed") ) {

			}
			if (adState.Equals("audio_starting") ) {

			}
			if (adState.Equals("audio_finished") ) {

			}

		};

		HZInterstitialAd.setDisplayListener(listener);
	}
		
	public void Clear() {

	}
}
public class MGHeyzapManager : MGAdsNetwork {

	public bool _isCached = false;
	public string name = "Heyzap";

	public MGHeyzapManager() {

	}

	static MGHeyzapManager _instance = null;

	public static MGHeyzapManager getInstance() {
		if (_instance == null) {
			_instance = new MGHeyzapManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config) {
		Debug.Log ("INIT HEYZAP");
		HeyzapAds.start(config.heyZapKey, HeyzapAds.FLAG_NO_OPTIONS);

		MGAdsManager.getInstance ().AddNetwork (this);
	}

	override public void ShowAd(MGAdsPlacementObject placement) {
		Debug.Log ("SHOW HEYZAP");
		// Unlike the other networks here, showing checks neither the "access" key nor whether an
		// ad was fetched, and a display starts no new fetch.
		HZInterstitialAd.show (placement.name);
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
		// isCached asks the SDK by placement name, so no fetch is made while an ad is already
		// available.
		if (!isCached(placement)) {
			HZInterstitialAd.fetch (placement.name);
		}
	}

	override public bool isCached(MGAdsPlacementObject placement) {
		return HZInterstitialAd.isAvailable(placement.name);
	}

	override public string GetName() {
		return name;
	}
}
