/*
 * Adapts Unity Ads to the MGAdsNetwork interface. Init starts the SDK when the platform supports
 * it and registers with MGAdsManager either way. ShowAd plays an ad and reports the outcome, and
 * isCached asks the SDK whether an ad is ready. MGUnityAdsListener is an empty component.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class MGUnityAdsListener : MonoBehaviour {

	public void Init(){
	
	}
}

public class MGUnityAdsManager : MGAdsNetwork {

	private static MGUnityAdsManager _instance = null;

	public string name = "UnityAds";

	public static MGUnityAdsManager getInstance()
	{
		if (_instance == null)
		{
			_instance = new MGUnityAdsManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config){


        Debug.Log(config.unityAdsGameId);

        if (Advertisement.isSupported)
        {
            Advertisement.allowPrecache = true;
            Advertisement.Initialize(config.unityAdsGameId, config.unityAdsIsTestMode);
        }else{
            Debug.Log("Platform not supported");
        }


		MGAdsManager.getInstance ().AddNetwork (this);
	}

	public override void ShowAd(MGAdsPlacementObject placement) {
        Debug.Log("SHOW UNITYADS");
		// Any stored "access" key turns every show request into an error report.
		if (!PlayerPrefs.HasKey ("access")) {
			if (Advertisement.isReady ()) {
							
				ShowOptions options = new ShowOptions {
					pause = true,
					resultCallback = result => {
						MGAdsManager.getInstance().AdDisplayed(placement.name, getInstance());
					}		
				};
		
				Advertisement.Show(null, options);		
			} else {
				MGAdsManager.getInstance().AdError(placement.name, getInstance());
			}
		} else {
			MGAdsManager.getInstance().AdError(placement.name, getInstance());
		}
	}

	public override void CacheAd(MGAdsPlacementObject placement){

	}

	public override bool isCached(MGAdsPlacementObject placement){
		return Advertisement.isReady ();
	}

	public override string GetName(){
		return name;
	}
}
