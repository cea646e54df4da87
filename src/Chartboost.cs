/*
 * Links Chartboost interstitials to MGAdsManager through two classes. MGChartboostManager is a
 * singleton that shows, caches and checks ads at the Chartboost location named after each
 * placement. MGChartboostListener relays the SDK's static events back, with the location as the
 * placement name. Init here only registers the network and starts no SDK. Listener Init and Clear
 * must be paired: each Init adds the four handlers again, so a second Init without Clear makes
 * every event arrive twice.
 */
using UnityEngine;
using ChartboostSDK;

public class MGChartboostListener : MonoBehaviour {

	public void Init() {
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Chartboost.didDisplayInterstitial += didDisplayInterstitial;
		Chartboost.didCloseInterstitial += didCloseInterstitial;
		Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
	}

	public void Clear() {
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
		Chartboost.didDisplayInterstitial -= didDisplayInterstitial;
		Chartboost.didCloseInterstitial -= didCloseInterstitial;
		Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
	}

	private void didFailToLoadInterstitial(CBLocation location, CBImpressionError errorCode) {
		Debug.Log(string.Format("didFailToLoadInterstitialEvent: {0} {1}", location, errorCode));	
		MGAdsManager.getInstance ().AdError (location.ToString (), MGChartboostManager.getInstance());
	}

	private void didDisplayInterstitial(CBLocation location) {
		// The next ad for this location is cached at once, but only if the location name is a key
		// of activePlacements, because CacheAd needs the placement object.
		if (MGAdsManager.getInstance ().activePlacements.ContainsKey (location.ToString ())) {
			MGChartboostManager.getInstance ().CacheAd (MGAdsManager.getInstance ().activePlacements [location.ToString ()]);	
		}
		MGAdsManager.getInstance ().AdDisplayed (location.ToString (), MGChartboostManager.getInstance());
	}

	/// <summary>
	/// Caching is only logged; readiness is read later through isCached.
	/// </summary>
	private void didCacheInterstitial(CBLocation location) {
		Debug.Log(string.Format("didCacheInterstitialEvent: {0}", location));	
	}

	private void didCloseInterstitial(CBLocation location) {
		MGAdsManager.getInstance ().AdClosed (location.ToString (), MGChartboostManager.getInstance());
	}
}
public class MGChartboostManager : MGAdsNetwork {

	public string name = "Chartboost";

	public MGChartboostManager() {

	}

	static MGChartboostManager _instance = null;

	public override string GetName() {
		return name;
	}

	public static MGChartboostManager getInstance() {
		if (_instance == null) {
			_instance = new MGChartboostManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config) {
		Debug.Log ("INIT CHARTBOOST");

		MGAdsManager.getInstance ().AddNetwork (this);
	}

	override public void ShowAd(MGAdsPlacementObject placement) {
		Debug.Log ("SHOW CHARTBOOST");
		// With the "access" key present, showing is refused and reported as an error.
		if (!PlayerPrefs.HasKey ("access")) {
			Chartboost.showInterstitial (CBLocation.locationFromName(placement.name));
		} else {
			MGAdsManager.getInstance ().AdError (placement.name, getInstance());
		}
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
		if (!isCached(placement)) {
			Debug.Log ("CACHE CHARTBOOST");
			Chartboost.cacheInterstitial (CBLocation.locationFromName(placement.name));
		}
	}

	override public bool isCached(MGAdsPlacementObject placement) {
		return Chartboost.hasInterstitial (CBLocation.locationFromName(placement.name));
	}
}
