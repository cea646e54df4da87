/*
 * Shows star progress as two numbers and a bar sized to from divided by to of the background
 * width.
 */
using UnityEngine;

public class StarSlider : MonoBehaviour {

	public UILabel fromValue;
	public UILabel toValue;
	public UI2DSprite fullSlider;
	public UI2DSprite bgSlider;
	
	public void Init(int from, int to){
		fromValue.text = ""+from;
		toValue.text = ""+to;

		float fromFloat = (float) from/ to;
		// A from value of 0 hides the bar. For example, 3 of 12 on a background 200 wide gives
		// width 50.
		if(from == 0){
			NGUITools.SetActive(fullSlider.gameObject, false);

		}else{
			NGUITools.SetActive(fullSlider.gameObject, true);
			fullSlider.width = Mathf.FloorToInt( bgSlider.width*fromFloat);
		}
	}
}
