/*
 * Provides a Tapjoy network stub: Init, ShowOfferWall, ShowAd and CacheAd do nothing, and Init
 * does not register with MGAdsManager.
 */
using UnityEngine;

public class MGTapjoyManager : MGAdsNetwork {
	
	private static MGTapjoyManager _instance;

	public bool _isCached = false;

	public string name = "Tapjoy";

	private static string ENABLE_LOGGING_IOS = "TJC_OPTION_ENABLE_LOGGING";
	private static string ENABLE_LOGGING_ANDROID = "enable_logging";
	
	public static MGTapjoyManager getInstance()
	{

		if (_instance == null)
		{
			_instance = new MGTapjoyManager();
		}
	
		return _instance;
	}
	
	public void Init(MGAdsConfig config){
	}
	
	public void ShowOfferWall() {
	}
	
	public override void ShowAd(MGAdsPlacementObject placement) {
	}

	public override void CacheAd(MGAdsPlacementObject placement){
	}
	
	/// <summary>
	/// Returns the public flag as is; it starts false, and CacheAd never sets it.
	/// </summary>
	public override bool isCached(MGAdsPlacementObject placement){
		return _isCached;
	}

	public override string GetName(){
		return name;
	}
}
