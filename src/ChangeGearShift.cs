/*
 * Keeps the saved gear-shift choice and shows the easy or pro object to match it. Start loads the
 * saved value, and each click flips it (CLICK) or sets it (TWO_BUTTONS), saves it through
 * Controllers and refreshes both objects.
 */
using UnityEngine;

public class ChangeGearShift : MonoBehaviour {

	public enum SwitchType{
		CLICK,
		TWO_BUTTONS
	}
	public GameObject easy;
	public GameObject pro;
	private bool hasProGear;
	public SwitchType changeType;

	void Start () {
		hasProGear = Controllers.getGearShift();
		updateStatus();
	}
	
	private void OnClick(){
		switch(changeType){
		case SwitchType.CLICK:
			hasProGear = !hasProGear;
			break;
		case SwitchType.TWO_BUTTONS:
			// Only an object named exactly ProOff turns the pro gear on, and any other name turns
			// it off.
			if(gameObject.name == "ProOff"){			
				hasProGear = true;
			}else{
				hasProGear = false;
			}
			break;
		}
		Controllers.setGearShift(hasProGear);
		updateStatus();
	}
	
	private void updateStatus(){
		if(hasProGear){
			NGUITools.SetActive(easy, false);
			NGUITools.SetActive(pro, true);
		}else{
			NGUITools.SetActive(easy, true);
			NGUITools.SetActive(pro, false);
		}
	}

}
