/*
 * Buys either the current mode or the all-modes item through the payment system, passing its own
 * object. purchaseSuccessful marks the bought item unlocked, hides the popup and has each listed
 * ModeElement recheck its buttons.
 */
using UnityEngine;

public class ModeBuy : MonoBehaviour {
	
	public ModeBuyType buyType;
	
	public enum ModeBuyType{
		SINGLE,
		ALL
	}
	
	public GameObject popup;
	public Inapp allModes;
	public ModeElement[] modes;
	
	private void OnClick(){
		if(buyType == ModeBuyType.SINGLE){
			MGPaymentSystem.getInstance().buyItem( ScreenController.getInstance().currentMode, gameObject);
		}else{
			MGPaymentSystem.getInstance().buyItem( allModes, gameObject);
		}
	}

	public void purchaseSuccessful(){
		if(buyType == ModeBuyType.SINGLE){
			ScreenController.getInstance().currentMode.unlocked = true;
		}else{
			allModes.unlocked = true;
		}
		NGUITools.SetActive(popup, false);
		foreach(ModeElement m in modes){
			m.CheckMode();
		}
	}
}
