/*
 * Opens mode selection. It shows an ad unless the access key is saved, stops the menu camera,
 * shows back, and refreshes each mode card.
 */
using UnityEngine;

public class Play : MonoBehaviour {
	
	public Menu menu;
	public ModeElement[] modes;
	
	private void OnClick(){
		if(!PlayerPrefs.HasKey("access")){
			MGAdsManager.getInstance().ShowAd( "selectvehicle");
		}
		ScreenController.getInstance().menuCurrentSceneView = "modes";
		MenuCamera.getInstance().StopCamera();
		menu.ShowBack();

		foreach(ModeElement m in modes){
			m.CheckMode();
		}
	}
}
