/*
 * Shows a Jalnovio interstitial in an NGUI popup when MGJalnovioManager raises its show event, and
 * hides it again on Close.
 */
using UnityEngine;

/// <summary>
/// Popup that displays a Jalnovio interstitial and reports display and close to the ads manager.
/// </summary>
public class MGInterstitialPopup : MonoBehaviour {

  	private static MGInterstitialPopup _instance = null;
	public GameObject popup;
	public UI2DSprite texture;
	public MGInterstitialItem item;
	private string currentPlacement = string.Empty;

	/// <summary>
	/// Looks up the scene object named MGInterstitialPopup on first use. If none exists, null is
	/// returned and the search repeats on the next call.
	/// </summary>
	public static MGInterstitialPopup getInstance() {
		if(_instance == null){
			GameObject go = GameObject.Find("MGInterstitialPopup");
			if (go != null) {
				_instance = go.GetComponent<MGInterstitialPopup>();
			}
		}
		return _instance;
	}

	/// <summary>
	/// Subscribed only while enabled, so a disabled popup ignores show requests.
	/// </summary>
	void OnEnable() {
		MGJalnovioManager.showJalnovioAd += showJalnovioAd;
	}	
	void OnDisable() {
		MGJalnovioManager.showJalnovioAd -= showJalnovioAd;
	}

	void showJalnovioAd(MGAdsPlacementObject placement, MGJalnovioInterstitial placementData){
		// Kept so that Close reports against the same placement that was shown.
		currentPlacement = placement.name;
		MGAdsManager.getInstance().AdDisplayed(currentPlacement, MGJalnovioManager.getInstance());
		NGUITools.SetActive(popup, true);   
		item.data = placementData;
		texture.sprite2D = placementData.GetImage();
	}

	public void Close() {	
		MGAdsManager.getInstance().AdClosed(currentPlacement, MGJalnovioManager.getInstance());
		NGUITools.SetActive(popup, false);
	}
}
