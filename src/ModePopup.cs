/*
 * When the popup is shown, it takes the current mode's name as its title and points the buy-all
 * button at the all-modes item for the current truck, using entries 0 to 2 for trucks 1 to 3.
 */
using UnityEngine;

public class ModePopup : MonoBehaviour {

	public UILabel header;
	public GameObject buyOne;
	public GameObject buyBoth;
	
	public ModeBuy buyAll;
	
	public Inapp[] allModes;
	
	private void OnEnable(){
		header.text = ScreenController.getInstance ().currentMode.name;
		
		switch( ScreenController.getInstance().currentTruck.truck){
		case Trucks.TruckTypes.TRUCK_1:
			buyAll.allModes = allModes[0];
			break;
		case Trucks.TruckTypes.TRUCK_2:
			buyAll.allModes = allModes[1];
			break;
		case Trucks.TruckTypes.TRUCK_3:
			buyAll.allModes = allModes[2];
			break;
		}
	}
}
