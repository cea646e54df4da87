/*
 * Buys either the current truck or the all-vehicles item through the payment system, passing its
 * own object. purchaseSuccessful marks the bought item unlocked, refreshes the car selection and
 * hides the popup.
 */
using UnityEngine;

public class VehicleBuy : MonoBehaviour {
	public CarSelection carSelection;

	public VehicleBuyType buyType;
	
	public enum VehicleBuyType{
		SINGLE,
		ALL
	}
	public GameObject popup;
	public Inapp allVehicles;
	private void OnClick(){
		if(buyType == VehicleBuyType.SINGLE){
			MGPaymentSystem.getInstance().buyItem( ScreenController.getInstance().currentTruck.inapp, gameObject);
		}else{
			MGPaymentSystem.getInstance().buyItem( allVehicles, gameObject);
		}
	}

	public void purchaseSuccessful()
	{
		if(buyType == VehicleBuyType.SINGLE){
			ScreenController.getInstance().currentTruck.inapp.unlocked = true;
		}else{
			allVehicles.unlocked = true;
		}
		carSelection.Refresh();
		NGUITools.SetActive(popup, false);
	}
}
