/*
 * Holds a vehicle's data and loads its prefab from Resources, taking the slippy path when the
 * current mode's difficulty is WEATHER.
 */
using UnityEngine;

public class SingleTruck : ScriptableObject
{
	public Inapp inapp;
	// Name of the vehicle.
	public string vehicleName;
	// Resource path to the vehicle.
	public string vehicleResourcesPath;
	public string slippyVehicleResourcesPath;
	
	public Trucks.TruckTypes truck;
	public int starsNeeded;
	/// <summary>
	/// SingleMode appends this to its per-truck unlock key.
	/// </summary>
	public int num;
	
	public GameObject LoadVehicle () {
		if (ScreenController.getInstance().currentMode.difficulty == Modes.ModeTypes.WEATHER) {
			return Resources.Load(slippyVehicleResourcesPath, typeof(GameObject)) as GameObject;
		}
		
		return Resources.Load(vehicleResourcesPath, typeof(GameObject)) as GameObject;
	}
}
