/*
 * Fills the stats popup with fixed figures for one of three trucks. A click can take the truck
 * from the current selection, then sets bar fractions and displayed numbers, starts the animation
 * and shows the popup. UpdateTruckSelection sets the same values for a given truck without
 * activating the popup.
 */
using UnityEngine;

public class UIInfoButton : MonoBehaviour {
	
	public Trucks.TruckTypes truckType;
	
	public bool isKidsMode;
	
	
	public InfoPanel infoPopup;
	
	
	public UISprite truckImage;
	public UILabel steering;
	public UILabel speed;
	public UILabel weight;

	public bool oneTruckOnScene;

	private void OnClick(){
		// With oneTruckOnScene set, the stats follow the current selection instead of the
		// inspector value.
		if(oneTruckOnScene){
			truckType = ScreenController.getInstance().currentTruck.truck;
		}
		
		switch(truckType){
			
		case Trucks.TruckTypes.TRUCK_1:
			// Bar fractions are widths from 0 to 1. The Value calls that follow set the shown
			// numbers, and each number becomes the starting point of the next count animation.
			infoPopup.setPower(.4f);
			infoPopup.setSpeed(.6f);
			infoPopup.setHandling(.3f);
			infoPopup.setWeight(.3f);
			// Setting this before the values does not matter, because the popup reads both only in
			// its next Update.
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(16);
			infoPopup.setPowerValue(300);
			infoPopup.setSpeedValue(100);
			infoPopup.setHandlingValue(33);
			break;
		case Trucks.TruckTypes.TRUCK_2:
			infoPopup.setPower(.7f);
			infoPopup.setSpeed(.8f);
			infoPopup.setHandling(.5f);
			infoPopup.setWeight(.6f);
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(17);
			infoPopup.setPowerValue(500);
			infoPopup.setSpeedValue(130);
			infoPopup.setHandlingValue(70);
			break;
			
		case Trucks.TruckTypes.TRUCK_3:
			infoPopup.setPower(1f);
			infoPopup.setSpeed(.9f);
			infoPopup.setHandling(.8f);
			infoPopup.setWeight(.9f);
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(19);
			infoPopup.setPowerValue(550);
			infoPopup.setSpeedValue(150);
			infoPopup.setHandlingValue(91);
			break;
		}
		NGUITools.SetActive(infoPopup.gameObject, true);
	}
	
	/// <summary>
	/// A truck type outside the three cases changes only truckType.
	/// </summary>
	public void UpdateTruckSelection(Trucks.TruckTypes truck){
		truckType = truck;
		switch(truckType){
			
		case Trucks.TruckTypes.TRUCK_1:
			infoPopup.setPower(.4f);
			infoPopup.setSpeed(.6f);
			infoPopup.setHandling(.3f);
			infoPopup.setWeight(.3f);
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(16);
			infoPopup.setPowerValue(300);
			infoPopup.setSpeedValue(100);
			infoPopup.setHandlingValue(33);
			break;
		case Trucks.TruckTypes.TRUCK_2:
			infoPopup.setPower(.7f);
			infoPopup.setSpeed(.8f);
			infoPopup.setHandling(.5f);
			infoPopup.setWeight(.6f);
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(17);
			infoPopup.setPowerValue(500);
			infoPopup.setSpeedValue(130);
			infoPopup.setHandlingValue(70);
			break;
			
		case Trucks.TruckTypes.TRUCK_3:
			infoPopup.setPower(1f);
			infoPopup.setSpeed(.9f);
			infoPopup.setHandling(.8f);
			infoPopup.setWeight(.9f);
			infoPopup.isAnimating = true;
			infoPopup.setWeightValue(19);
			infoPopup.setPowerValue(550);
			infoPopup.setSpeedValue(150);
			infoPopup.setHandlingValue(91);
			break;
		}
	}
}
