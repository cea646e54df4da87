/*
 * Acts as the Upsight ad network. Init starts the SDK, requests an app open and registers this
 * instance with MGAdsManager. ShowAd either requests content or reports an error. CacheAd preloads
 * only when isCached is false, and isCached returns one flag that MGUpsightListener sets.
 */
using UnityEngine;
using MiniJSON;

public class MGUpsightManager : MGAdsNetwork{

	static MGUpsightManager _instance = null;
	public bool 	_isCached = false;

	public string name = "Upsight";

	public MGUpsightManager(){}

	public static MGUpsightManager getInstance(){
		if (_instance == null){
			_instance = new MGUpsightManager();
		}
		return _instance;
	}

	/// <summary>
	/// Marked new, so it hides the base Init instead of overriding it. A call made through an
	/// MGAdsNetwork reference does not reach this method.
	/// </summary>
	new public void Init(MGAdsConfig config){
		Debug.Log("INIT UPSIGHT");
		Debug.Log(config.playhavenToken);
		Upsight.init( config.playhavenToken, config.playhavenSecret, null );
		Upsight.requestAppOpen();
		MGAdsManager.getInstance().AddNetwork(this);
	}

	public override void ShowAd(MGAdsPlacementObject placement){
		Debug.Log("SHOW UPSIGHT");
		// Whenever the saved "access" key exists, no request is sent and the placement is reported
		// as an error.
		if (!PlayerPrefs.HasKey("access")){
			Upsight.sendContentRequest(placement.name, true, true, null);
		} else {
			MGAdsManager.getInstance().AdError(placement.name, getInstance());
		}
	}

	public override void CacheAd(MGAdsPlacementObject placement){
		if (!isCached(placement)){
			Upsight.preloadContentRequest(placement.name, null);
		}
	}
	
	/// <summary>
	/// The placement argument is ignored; every placement shares the one flag.
	/// </summary>
	public override bool isCached(MGAdsPlacementObject placement){
		return _isCached;
	}

	public override string GetName(){
		return name;
	}

}
