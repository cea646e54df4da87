using UnityEngine;

/// <summary>
/// The rating popup.
/// </summary>
public class RatePopup : MonoBehaviour {

	public void Show(){
		NGUITools.SetActive(gameObject, true);
	}
}
