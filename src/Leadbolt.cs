/*
 * Links a Leadbolt ad network to the shared ads manager. MGLeadboltListener passes Unity-side ad
 * events on to MGAdsManager, and each time it supplies the single MGLeadboltManager instance as
 * the network. The manager is created lazily, and one flag holds its cache state for all
 * placements.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGLeadboltListener : MonoBehaviour {

	public void Init() {
	}

	public void Clear() {

	}

	public void onAdFailedEvent () {
		MGAdsManager.getInstance ().AdError(null, MGLeadboltManager.getInstance());
	}

	public void onAdHiddenEvent () {
		MGAdsManager.getInstance ().AdDisplayed(null, MGLeadboltManager.getInstance());
	}
}
public class MGLeadboltManager : MGAdsNetwork {

	public bool _isCached = false;
	public string name = "Leadbolt";
	private Dictionary<string, string> placements = new Dictionary<string, string> ();

	public MGLeadboltManager() {

	}

	static MGLeadboltManager _instance = null;

	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static MGLeadboltManager getInstance() {
		if (_instance == null) {
			_instance = new MGLeadboltManager();
		}
		return _instance;
	}

	public void Init(MGAdsConfig config) {

	}

	override public void ShowAd(MGAdsPlacementObject placement) {
	}

	override public void CacheAd(MGAdsPlacementObject placement) {
	}

	override public bool isCached(MGAdsPlacementObject placement) {
		// Answers for every placement from the one shared flag and ignores the placement argument.
		return _isCached;
	}

	override public string GetName() {
		return name;
	}
}
