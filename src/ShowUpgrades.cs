/*
 * On click, shows the shop ad and opens the upgrades popup.
 */
using UnityEngine;

public class ShowUpgrades : MonoBehaviour {

	public GameObject popup;
	
	private void OnClick(){
		MGAdsManager.getInstance().ShowAd( "shop");
		NGUITools.SetActive(popup, true);
	}
}
