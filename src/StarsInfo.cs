/*
 * On enable, shows the saved truck_3stars float in this label, or 0 when nothing is saved.
 */
using UnityEngine;

public class StarsInfo : MonoBehaviour {

	void OnEnable(){
		if(PlayerPrefs.HasKey("truck_3stars")){
			this.gameObject.GetComponent<UILabel>().text = "" + PlayerPrefs.GetFloat("truck_3stars");
		}else{
			this.gameObject.GetComponent<UILabel>().text = "0";
		}
	}
}
