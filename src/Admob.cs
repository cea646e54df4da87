/*
 * Wraps Google Mobile Ads interstitials for the shared ads manager. MGAdmobManager is a lazily
 * created singleton. Init stores the listener and test settings and, unless the "removeAds" pref
 * exists, caches one interstitial for each configured placement whose sockets name this network;
 * it then registers with MGAdsManager. ads maps a placement name to its current InterstitialAd,
 * and CacheAd replaces that ad with a freshly loading one. MGAdmobListener maps each event's
 * sender back to a placement name by searching ads and reports to MGAdsManager, asking for a new
 * ad after each close.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// Receives the ad events. Init must set it before any CacheAd runs, because CacheAd binds these
/// methods to each new ad.
/// </summary>
public class MGAdmobListener : MonoBehaviour {

	/// <summary>
	/// Holds the most recently closed ad.
	/// </summary>
	public InterstitialAd currentRequest;

	public void Init() {
	}

	public void Clear() {
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args) {
		Debug.Log ("ADMOB LOADED");
	}

	/// <summary>
	/// Reports an error for the placement whose current ad is the sender, and stops there. If no
	/// entry matches, it reports the error with a null placement instead.
	/// </summary>
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log ("ADMOB FAILED");
		InterstitialAd interstitial = (InterstitialAd)sender;

		Dictionary<string, InterstitialAd> ads = MGAdmobManager.getInstance ().ads;		
		foreach(KeyValuePair<string, InterstitialAd> pair in ads) {
			if(interstitial == pair.Value) {
				MGAdsManager.getInstance ().AdError (pair.Key, MGAdmobManager.getInstance ());
				return;
			}

		}

		MGAdsManager.getInstance ().AdError (null, MGAdmobManager.getInstance ());
	}

	/// <summary>
	/// Reports a display for the matching placement, then reports one more display with a null
	/// placement whether or not a match was found.
	/// </summary>
	public void HandleAdOpened(object sender, EventArgs args) {
		Debug.Log ("ADMOBN OPEN");
		InterstitialAd interstitial = (InterstitialAd)sender;
		Dictionary<string, InterstitialAd> ads = MGAdmobManager.getInstance ().ads;		
		foreach(KeyValuePair<string, InterstitialAd> pair in ads) {
			if(interstitial == pair.Value) {
				MGAdsManager.getInstance ().AdDisplayed (pair.Key, MGAdmobManager.getInstance ());
				break;
			}

		}

		MGAdsManager.getInstance ().AdDisplayed (null, MGAdmobManager.getInstance ());		
	}

	/// <summary>
	/// Reports the close for the matching placement, then asks the manager to cache a new ad for
	/// it, then reports a close with a null placement.
	/// </summary>
	public void HandleAdClosed(object sender, EventArgs args) {
		Debug.Log ("ADMOBN Closed");
		currentRequest = (InterstitialAd)sender;

		Dictionary<string, InterstitialAd> ads = MGAdmobManager.getInstance ().ads;		
		foreach(KeyValuePair<string, InterstitialAd> pair in ads) {
			if(currentRequest == pair.Value) {
				MGAdsManager.getInstance ().AdClosed (pair.Key, MGAdmobManager.getInstance ());

				break;
			}

		}
		MGAdmobManager.getInstance ().CacheSingleAd (currentRequest);
		MGAdsManager.getInstance ().AdClosed (null, MGAdmobManager.getInstance ());
	}

	private IEnumerator CacheAd() {
		yield return new WaitForSeconds(2f);	
		if(currentRequest != null) {
			MGAdmobManager.getInstance ().CacheSingleAd (currentRequest);
		}
	}
}
/// <summary>
/// Per-placement bookkeeping: placementsObjects and placements are filled together in AddAds, and
/// ads is filled by CacheAd.
/// </summary>
public class MGAdmobManager : MGAdsNetwork {

	private bool inDebugMode = false;
	private readonly object syncLock = new object ();
	public string admobMediaVideo, admobMediaBanner, admobFlashbanner;
	public MGAdmobListener listener;
	public string name = "Admob";

	private Dictionary<string, MGAdsPlacementObject> placementsObjects = new Dictionary<string, MGAdsPlacementObject> ();
	/// <summary>
	/// Maps a placement name to its ad unit id. CacheAd reads this, so caching a name that AddAds
	/// never added throws KeyNotFoundException.
	/// </summary>
	private Dictionary<string, string> placements = new Dictionary<string, string> ();
	private string testDevice = string.Empty;
	/// <summary>
	/// Public so the listener can find which placement an event's ad belongs to.
	/// </summary>
	public Dictionary<string, InterstitialAd> ads = new Dictionary<string, InterstitialAd> ();

	public MGAdmobManager() {

	}

	static MGAdmobManager _instance = null;

	/// <summary>
	/// Created on the first call and returned on every later call.
	/// </summary>
	public static MGAdmobManager getInstance() {
		if (_instance == null) {
			_instance = new MGAdmobManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config, MGAdmobListener listen) {
		Debug.Log ("INIT ADMOB");
		listener = listen;
		inDebugMode = config.admobTestMode;
		testDevice = config.admobTestDevice;
		// Caching is skipped when the "removeAds" pref exists, but the network is still added to
		// MGAdsManager.
		if (!PlayerPrefs.HasKey ("removeAds")) {
			AddAds (config);
		}
		MGAdsManager.getInstance ().AddNetwork (this);
	}

	public void AddAds(MGAdsConfig config) {
		foreach(MGAdsConfig.AdmobRecord record in config.admobPlacements) {

			// A placement counts as using this network if any network in any of its sockets has
			// this manager's name. A second record for the same placement would make Add throw.
			bool usesAdmob = false;
			foreach(MGAdsSocket socket in record.MGplacement.sockets) {
				foreach(KeyValuePair<int, MGAdsNetworkObject> pair in socket.GetNetworks()) {
					if (pair.Value.name == this.name) {
						usesAdmob = true;
					}
				}
			}
			if (usesAdmob) {
				placementsObjects.Add (record.MGplacement.name, record.MGplacement);
				placements.Add (record.MGplacement.name, record.placementId);
				CacheAd (record.MGplacement);
			}
		}

	}

	override public void ShowAd(MGAdsPlacementObject placement) {
		Debug.Log ("SHOW ADMOB");
		// Every path that shows nothing reports AdError for the placement: the "access" pref being
		// set, no ad cached, or the ad not loaded yet.
		if (!PlayerPrefs.HasKey ("access")) {
			
			if (ads.ContainsKey (placement.name)) {
				if (ads [placement.name].IsLoaded ()) {
					ads [placement.name].Show ();
				} else {
					// Starts a replacement load before reporting the error, so a later ShowAd may
					// find it loaded.
					CacheAd (placement);
					Debug.Log ("ADMOB NOT LOADED");
					MGAdsManager.getInstance ().AdError (placement.name, getInstance ());
				}
			} else {
				Debug.Log ("ADMOB EMPTY");
				MGAdsManager.getInstance ().AdError (placement.name, getInstance ());
			}
		} else {
			Debug.Log ("ADMOB EMPTY");
			MGAdsManager.getInstance ().AdError (placement.name, getInstance ());
		}
	}

	public void CacheSingleAd(InterstitialAd gAd) {
		// ElementAt enumerates again for each index, so CacheAd replacing the value at that key
		// does not break the loop.
		for(int i=0; i<ads.Count; i++) {
			var pair = ads.ElementAt(i);
			if(pair.Value == gAd) {
				CacheAd (placementsObjects[pair.Key]);
			}
		}
	}

	public void CacheAll() {

		Debug.Log ("Cache ALL");
		Debug.Log (ads.Count);

		// Works on a snapshot list because CacheAd replaces entries in ads while this loop runs.
		foreach(KeyValuePair<string, InterstitialAd> pair in ads.ToList()) {
			Debug.Log (pair.Key);
			if (!pair.Value.IsLoaded ()) {
				Debug.Log ("NOT LOADED");
				if (placementsObjects.ContainsKey (pair.Key)) {
					CacheAd (placementsObjects[pair.Key]);
				}
			}
		}
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
		Debug.Log ("ADMOB CACHE: " + placement.name);

		// Builds and starts loading a new ad before the old one is dropped. The old ad's handlers
		// are then detached and it is destroyed before the new ad takes its place.
		if (ads.ContainsKey (placement.name)) {
			
			Debug.Log ("IN ARRAY");

			InterstitialAd ad = new InterstitialAd (placements [placement.name]);
				ad.AdLoaded += new EventHandler<EventArgs> (listener.HandleInterstitialLoaded);
				ad.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs> (listener.HandleInterstitialFailedToLoad);
				ad.AdOpened += new EventHandler<EventArgs> (listener.HandleAdOpened);
				ad.AdClosed += new EventHandler<EventArgs> (listener.HandleAdClosed);

				// Create an empty ad request.
				if (inDebugMode) {
					AdRequest request = new AdRequest.Builder ().AddTestDevice (testDevice).Build ();
					ad.LoadAd (request);
				} else {
					AdRequest request = new AdRequest.Builder ().Build ();
					ad.LoadAd (request);
				}
					Debug.Log (ads [placement.name]);
					// Removing new delegate instances works because delegates compare equal by
					// target and method.
					ads [placement.name].AdLoaded -= new EventHandler<EventArgs> (listener.HandleInterstitialLoaded);
					ads [placement.name].AdFailedToLoad -= new EventHandler<AdFailedToLoadEventArgs> (listener.HandleInterstitialFailedToLoad);
					ads [placement.name].AdOpened -= new EventHandler<EventArgs> (listener.HandleAdOpened);
					ads [placement.name].AdClosed -= new EventHandler<EventArgs> (listener.HandleAdClosed);
					ads [placement.name].Destroy ();
					ads [placement.name] = ad;



		} else {
			// First ad for this placement, added under its name.
			InterstitialAd ad = new InterstitialAd(placements[placement.name]);
			ad.AdLoaded += new EventHandler<EventArgs>(listener.HandleInterstitialLoaded);
			ad.AdFailedToLoad += new EventHandler<AdFailedToLoadEventArgs>(listener.HandleInterstitialFailedToLoad);
			ad.AdOpened += new EventHandler<EventArgs>(listener.HandleAdOpened);
			ad.AdClosed += new EventHandler<EventArgs>(listener.HandleAdClosed);

			// Create an empty ad request.
			if (inDebugMode) {
				AdRequest request = new AdRequest.Builder().AddTestDevice(testDevice).Build();
				ad.LoadAd(request);
			} else {
				AdRequest request = new AdRequest.Builder().Build();
				ad.LoadAd(request);
			}
			ads.Add(placement.name, ad);
		}
	}

	/// <summary>
	/// Returns false for a placement that has never been cached.
	/// </summary>
	override public bool isCached(MGAdsPlacementObject placement) {
		if (ads.ContainsKey (placement.name)) {
			return ads [placement.name].IsLoaded();
		} 
		return false;
	}

	override public string GetName() {
		return name;
	}

}
