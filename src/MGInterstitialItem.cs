/*
 * Opens the interstitial's link on click and reports the click as type "inter".
 */
using UnityEngine;

public class MGInterstitialItem : MonoBehaviour {

    public MGJalnovioInterstitial data;

   

    public void OnClick() {
        Application.OpenURL(data.Link);
        MGJalnovioManager.OnAdClicked(data.AppId, "inter");
    }
}
