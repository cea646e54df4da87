/*
 * Relays listener calls to the ads managers: failure becomes AdError, while hidden, closed and
 * close-click events are all reported through AdDisplayed.
 */
using UnityEngine;

/// <summary>
/// Forwards Jalnovio callbacks to the ads managers, with a null placement name.
/// </summary>
public class MGJalnovioListener : MonoBehaviour
{

	Texture2D jalnovioTexture;
	bool showJalnovioAd;
	MGJalnovioInterstitial currentPlacementData;

	public void Init(){
	}

	public void Clear(){
		
	}

	public void onAdFailedEvent() {
		MGAdsManager.getInstance ().AdError (null, MGJalnovioManager.getInstance ());
	}

	public void onAdHiddenEvent() {
		MGAdsManager.getInstance ().AdDisplayed (null, MGJalnovioManager.getInstance ());
	}

	/// <summary>
	/// Only sets the Jalnovio manager's cached flag; MGAdsManager is not told.
	/// </summary>
	public void AdCached() {
		MGJalnovioManager.getInstance ().AdCached ();
	}
	public void AdClosed() {
		MGAdsManager.getInstance ().AdDisplayed (null, MGJalnovioManager.getInstance ());
	}
	private void CloseClicked(GameObject go) {
		MGAdsManager.getInstance ().AdDisplayed (null, MGJalnovioManager.getInstance ());
	} 
}
