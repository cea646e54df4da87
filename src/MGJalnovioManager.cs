/*
 * Acts as the Jalnovio ad network for MGAdsManager, showing bundled interstitial assets rather
 * than fetched ones. ShowAd picks interstitials by the placement's display app id, or any one when
 * that id is "0". It hands them out through the static showJalnovioAd event, which
 * MGInterstitialPopup subscribes to. Clicks travel back through the static adClicked event, and
 * caching only records placements.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGJalnovioManager : MGAdsNetwork {
	private static MGJalnovioManager _instance = null;
	
	/// <summary>
	/// Maps placement name to display app id; filled by CacheAd.
	/// </summary>
	private Dictionary<string,string> placements = new Dictionary<string,string>();

	public bool _isCached = false;

	public string name = "Jalnovio";

	public delegate void ShowJalnovioAd(
		MGAdsPlacementObject placement,MGJalnovioInterstitial placementData);
	public static event ShowJalnovioAd showJalnovioAd;

	public delegate void AdClicked(
		int id, string type);
	public static event AdClicked adClicked;

	public class JalnovioPlacementData{
		public string link;
		public string path;
		public Texture2D texture;
	}

	public static void OnShowJalnovioAd(
		MGAdsPlacementObject placement, MGJalnovioInterstitial placementData)
	{
		// With no subscriber, the show request is silently dropped and no error is reported.
		if (showJalnovioAd != null) {
			showJalnovioAd (placement, placementData);
		}
	}

	public static void OnAdClicked(int id, string type) {
		if (adClicked != null) {
			adClicked (id, type);
		}
	}
	public static MGJalnovioManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGJalnovioManager();
		}
		return _instance;
	}
	
	public void Init(MGAdsConfig config){

        Debug.Log("INIT Jalnovio");
		MGAdsManager.getInstance ().AddNetwork (this);
	}
	
	public override void ShowAd(MGAdsPlacementObject placement) {
        Debug.Log("SHOW Jalnovio");
        string appID = placement.jalnovioDisplayAppId;
        List<MGJalnovioInterstitial> interstitials = MGJalnovioInterstitial.GetInterstitialsList();
        if (appID != "0"){
            // Every interstitial matching the app id fires the event, so duplicates show more than
            // once, and no match reports an error.
            bool shown = false;
            foreach (MGJalnovioInterstitial interstitial in interstitials) {
                // int.Parse runs on each pass and throws FormatException if the id is not numeric.
                // For example, "12" shows every interstitial whose AppId is 12.
                if (interstitial.AppId == int.Parse(appID))
                {
                    OnShowJalnovioAd(placement, interstitial);
                    shown = true;
                }
            }
            if (!shown) MGAdsManager.getInstance().AdError(placement.name,getInstance());
        }
        else if(interstitials.Count > 0)
        {
            // Shows the first entry of the list that MGTools.Shuffle returns.
            List<MGJalnovioInterstitial> datashuffle = MGTools.Shuffle<MGJalnovioInterstitial>(interstitials);
            Debug.Log(datashuffle[0].AppId);
            OnShowJalnovioAd(placement, datashuffle[0]);
            //random shuffle
        }
        else {
            //ERROR
            MGAdsManager.getInstance().AdError(placement.name,getInstance());
        }
	}
    public void AdCached() {
        Debug.Log("JALNOVIO CACHED");
        _isCached = true;
    }

	public override void CacheAd(MGAdsPlacementObject placement){
		// Nothing is downloaded here; the placement is registered and the flag set.
		if( !isCached(placement) ) {
			placements[placement.name] = placement.jalnovioDisplayAppId;
			_isCached = true;
		}
	}

	/// <summary>
	/// Only registered placements whose display app id is "0" count as cached. Any other id returns
	/// false, so CacheAd registers that placement again on every call.
	/// </summary>
	public override bool isCached(MGAdsPlacementObject placement){
		if(placements.ContainsKey( placement.name )) {
			string appID = placement.jalnovioDisplayAppId;
            if(appID == "0") return true;
            return false;
		}else{
			return false;
		}

	}
	
	public override string GetName(){
		return name;
	}
}
