/*
 * Gives access to the Rate component on the object named "Rate", found once and then cached; null
 * until that object exists.
 */
using UnityEngine;

public class Rate : MonoBehaviour {

	public RatePopup ratePopup;

	private static Rate _instance = null;

	public static Rate getInstance(){
		if(_instance == null && GameObject.Find ("Rate") != null ){
			_instance = GameObject.Find ("Rate").GetComponent<Rate> ();
		}
		return Rate._instance;
	}
}
