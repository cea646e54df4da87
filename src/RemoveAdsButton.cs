/*
 * Shows the remove-ads button only while that item is locked and no access key is saved. A click
 * starts the purchase, and success reruns the check.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour {

	public Inapp removeAdsObject;
	
	public void Awake(){
		Refresh();
	}
	
	public void Refresh(){
		if(removeAdsObject.unlocked || PlayerPrefs.HasKey("access")){
			NGUITools.SetActive(gameObject, false);
		}else{
			NGUITools.SetActive(gameObject, true);
		}
	}
	 
	private void OnClick(){
		MGPaymentSystem.getInstance().buyItem(removeAdsObject, gameObject);
	}

	public void purchaseSuccessful(){
		Refresh();
	}
}
