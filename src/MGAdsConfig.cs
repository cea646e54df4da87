/*
 * Holds the ad settings for each network in a Serializable class, so Unity can store and edit
 * them. These include keys and ids, AdMob and AdColony tables that map an MGAdsPlacementObject to
 * that network's placement id, and image-and-link records for Jalnovio banners and interstitials.
 */
using System;
using UnityEngine;

[Serializable]
public class MGAdsConfig {
	
	public string xmlId = "1";
	public string xmlVersion = "1";
	public string applovinKey = "APPLOVIN_SDK_KEY";
	public string chartboostKey = string.Empty;
	public string chartboostSecret = string.Empty;
	public string playhavenToken = string.Empty;
	public string playhavenSecret = string.Empty;
	public string playhavenGCM = string.Empty;
	public string adcolonyAppId = string.Empty;
	public string heyZapKey = "HEYZAP_PUBLISHER_ID";
	public string unityAdsGameId = string.Empty;
	public bool unityAdsIsTestMode = false;
	/// <summary>
	/// Each entry pairs an internal placement with its AdColony placement string.
	/// </summary>
	public AdColonyPlacement[] adcolonyPlacements;
	public string admobTestDevice;
	public AdmobRecord[] admobPlacements;
	public bool admobTestMode = false;
	public JalnovioImage[] jalnovioBanners;
	public JalnovioImage[] jalnovioInterstitials;

	/// <summary>
	/// AdmobRecord is a class while the other records are structs, so its array elements are
	/// references rather than copied values.
	/// </summary>
	[Serializable]
	public class AdmobRecord {
		public MGAdsPlacementObject MGplacement;
		public string placementId;
	}

	[Serializable]
	public struct AdColonyPlacement {
		public MGAdsPlacementObject MGplacement;
		public string ADplacement;
	}

	[Serializable]
	public struct JalnovioImage {
		public int appID;
		public string link; 
		public Texture2D image;
	}
}
