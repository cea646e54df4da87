using UnityEngine;

/// <summary>
/// Picks the truck in the menu: next and prev make the neighbouring truck the current one and show
/// its stats; Refresh offers select for an unlocked truck and buy for a locked one.
/// </summary>
public class CarSelection : MonoBehaviour {

	public SingleTruck[] trucks;
	public UIInfoButton info;
	public UILabel truckName;
	public GameObject selectButton;
	public GameObject buyButton;

	private int current = 0;

	void Start(){
		for(int i = 0; i < trucks.Length; i++){
			if(trucks[i] == ScreenController.getInstance().currentTruck){
				current = i;
			}
		}
		Select(current);
	}

	public void next(){
		if(current + 1 < trucks.Length){
			Select(current + 1);
		}
	}

	public void prev(){
		if(current > 0){
			Select(current - 1);
		}
	}

	private void Select(int index){
		current = index;
		ScreenController.getInstance().currentTruck = trucks[current];
		info.UpdateTruckSelection(trucks[current].truck);
		Refresh();
	}

	public void Refresh(){
		SingleTruck truck = ScreenController.getInstance().currentTruck;
		truckName.text = truck.vehicleName;
		NGUITools.SetActive(selectButton, truck.inapp.unlocked);
		NGUITools.SetActive(buyButton, !truck.inapp.unlocked);
	}
}
