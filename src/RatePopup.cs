using UnityEngine;

/// <summary>
/// The rating popup.
/// </summary>
public class RatePopup : MonoBehaviour {

	public string storeLink;

	public void Show(){
		NGUITools.SetActive(gameObject, true);
	}

	/// <summary>
	/// Opens the game's store page, then closes the popup.
	/// </summary>
	public void RateNow(){
		Application.OpenURL(storeLink);
		RateLater();
	}

	public void RateLater(){
		NGUITools.SetActive(gameObject, false);
	}
}
