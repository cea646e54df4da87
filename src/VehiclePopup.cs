/*
 * When the popup is shown, it takes the current vehicle's name as its title. It offers the single
 * purchase once either the truck2 or truck3 item is unlocked, and otherwise offers the buy-both
 * option.
 */
using UnityEngine;

public class VehiclePopup : MonoBehaviour {

	public UILabel header;
	public GameObject buyOne;
	public GameObject buyBoth;
	public Inapp truck2;
	public Inapp truck3;

	private void OnEnable(){
		header.text = ScreenController.getInstance().currentTruck.vehicleName;
		
		if(truck2.unlocked || truck3.unlocked){
			NGUITools.SetActive(buyOne, true);
			NGUITools.SetActive(buyBoth, false);
		}else{
			NGUITools.SetActive(buyOne, false);
			NGUITools.SetActive(buyBoth, true);
		}

	}
}
