/*
 * Shows one mode card for the current truck and opens its levels or its purchase popup on click.
 */
using UnityEngine;

public class ModeElement : MonoBehaviour {

	public SingleMode[] modes;
	public SingleMode mode;
	
	public GameObject playButton;
	public GameObject unlockButton;

	public GameObject[] backgrounds;
	
	public GameObject popup;
	
	public UILabel header;
	
	public void CheckMode(){
		// If several modes share the current truck, the last one wins. If none matches, the
		// previously chosen mode stays.
		foreach(SingleMode m in modes){
			if(m.truck.truck == ScreenController.getInstance().currentTruck.truck){
				mode = m;
			}
		}
		// Shows play for an unlocked mode and unlock for a locked one.
		header.text = mode.name;
		
		if(mode.unlocked){
			NGUITools.SetActive(unlockButton, false);
			NGUITools.SetActive(playButton, true);
		}else{
			NGUITools.SetActive(unlockButton, true);
			NGUITools.SetActive(playButton, false);
		}
		
		foreach(GameObject g in backgrounds){
			NGUITools.SetActive(g, false);
		}
		
		// backgrounds needs at least five entries: 0 for normal, 1 and 2 for weather unlocked and
		// locked, and 3 and 4 for exam unlocked and locked.
		switch(mode.difficulty){
		case Modes.ModeTypes.NORMAL:
			NGUITools.SetActive(backgrounds[0], true);
			break;
		case Modes.ModeTypes.WEATHER:
			if(mode.unlocked){
				NGUITools.SetActive(backgrounds[1], true);
			}else{
				NGUITools.SetActive(backgrounds[2], true);
			}
			break;
		case Modes.ModeTypes.EXAM:
			if(mode.unlocked){
				NGUITools.SetActive(backgrounds[3], true);
			}else{
				NGUITools.SetActive(backgrounds[4], true);
			}
			break;
		}
	}
	
	
	private void OnClick(){
		// Stored before the check, so the purchase popup also sees this mode as current.
		ScreenController.getInstance().currentMode = mode;
		if(mode.unlocked){
			if(!PlayerPrefs.HasKey("access")){
				MGAdsManager.getInstance().ShowAd( "selectmode");
			}
			ScreenController.getInstance().menuCurrentSceneView = "levels";
			ModeSelection.getInstance().OpenLevels();
		}else{
			NGUITools.SetActive(popup, true);
		}
	}
}
