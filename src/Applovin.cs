/*
 * Carries AppLovin interstitials into MGAdsManager. MGApplovinManager.Init starts the SDK and
 * registers the singleton as a network. MGApplovinListener.Init must run on a scene object,
 * because the SDK sends event strings to that object by its name. The listener turns display, load
 * failure and hide into AdDisplayed, AdError and AdClosed, always with a null placement name.
 */
using System;
using UnityEngine;

public class MGApplovinListener : MonoBehaviour {

	public void Init() {
		AppLovin.SetUnityAdListener (gameObject.name);
	}
		
	private void onAppLovinEventReceived(string ev) {
		Debug.Log ("APPLOVIN: " + ev);

		// A fresh interstitial is preloaded right after one shows; null is accepted here because
		// CacheAd and isCached never read the placement.
		if (ev.Equals ("DISPLAYEDINTER")) {
			MGAdsManager.getInstance ().AdDisplayed (null, MGApplovinManager.getInstance ());
			MGApplovinManager.getInstance ().CacheAd (null);
		}

		if (ev.Equals ("LOADFAILED")) {
			MGAdsManager.getInstance ().AdError (null, MGApplovinManager.getInstance ());
		}

		if (ev.Equals ("HIDDENINTER")) {
			MGAdsManager.getInstance ().AdClosed (null, MGApplovinManager.getInstance ());
		}


	}
}
public class MGApplovinManager : MGAdsNetwork {

	public string name = "Applovin";

	public MGApplovinManager() {

	}

	static MGApplovinManager _instance = null;

	public static MGApplovinManager getInstance() {
		if (_instance == null) {
			_instance = new MGApplovinManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config) {
		Debug.Log ("INIT APPLOVIN");
		AppLovin.InitializeSdk ();

		MGAdsManager.getInstance ().AddNetwork (this);
	}

	override public void ShowAd(MGAdsPlacementObject placement) {
		Debug.Log ("SHOW APPLOVIN");
		// While the PlayerPrefs key "access" exists, no ad is shown and an error is reported for
		// the placement instead.
		if (!PlayerPrefs.HasKey ("access")) {
			AppLovin.ShowInterstitial ();
		} else {
			MGAdsManager.getInstance ().AdError (placement.name, getInstance());
		}
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
		if (!isCached(placement)) {
			Debug.Log ("CACHE APPLOVIN");
			AppLovin.PreloadInterstitial ();
		}
	}

	override public bool isCached(MGAdsPlacementObject placement) {
		return AppLovin.HasPreloadedInterstitial ();
	}

	override public string GetName() {
		return name;
	}
}
