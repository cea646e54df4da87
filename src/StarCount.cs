/*
 * Writes the two given star counts into their labels as text.
 */
using UnityEngine;

public class StarCount : MonoBehaviour {
	
	public UILabel from;
	public UILabel to;
	
	public void Init(int fromValue, int toValue){
		from.text = "" + fromValue;
		to.text = "" + toValue;
	}
}
