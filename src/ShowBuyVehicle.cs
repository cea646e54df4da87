/*
 * Opens the vehicle purchase popup when clicked.
 */
using UnityEngine;

public class ShowBuyVehicle : MonoBehaviour {

	public GameObject popup;
	
	
	private void OnClick(){
		NGUITools.SetActive(popup, true);
	}
}
