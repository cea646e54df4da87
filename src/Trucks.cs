/*
 * Declares three truck types and a static SingleTruck array.
 */
using UnityEngine;

public class Trucks : MonoBehaviour
{
	public enum TruckTypes {
		TRUCK_1,
		TRUCK_2,
		TRUCK_3
	}
	
	static SingleTruck[] dbTracks;
}
