/*
 * Animates four stat bars and their number labels. Callers set each bar's target fraction, set the
 * numbers to show through the Value setters, and set isAnimating. Update then grows each bar from
 * zero to its fraction and counts each label from the previous number to the new one over about
 * one second.
 */
using UnityEngine;

public class InfoPanel : MonoBehaviour {
	public GameObject power;
	public GameObject speed;
	public GameObject weight;
	public GameObject handling;
	
	public UILabel powerLabel;
	public UILabel speedLabel;
	public UILabel weightLabel;
	public UILabel handlingLabel;
	
	
	
	
	private float powerValue;
	private float speedValue;
	private float weightValue;
	private float handlingValue;
	private float powerValueOld;
	private float speedValueOld;
	private float weightValueOld;
	private float handlingValueOld;
	
	
	public bool isAnimating = false;
	
	private float powFloat;
	private float speedFloat;
	private float weightFloat;
	private float handlingFloat;
	private float animationTime;

	void Start () {
	
	}
	
	
	void Update(){
		if(isAnimating){
			// animationTime counts seconds toward 1. Lerp clamps its factor, so an overshooting
			// last frame lands exactly on the end values. The next frame stops the animation and
			// resets the timer.
			if(animationTime < 1){
				animationTime += Time.deltaTime;
				power.transform.localScale = new Vector3(Mathf.Lerp(0, powFloat, animationTime), 1, 1);
				speed.transform.localScale = new Vector3(Mathf.Lerp(0, speedFloat, animationTime), 1, 1);
				weight.transform.localScale = new Vector3(Mathf.Lerp(0, weightFloat, animationTime), 1, 1);
				handling.transform.localScale = new Vector3(Mathf.Lerp(0, handlingFloat, animationTime), 1, 1);
				
				// For example, with an old value of 300, a new value of 500 and a time of 0.5, the
				// label shows 400.
				powerLabel.text = ""+Mathf.Round( Mathf.Lerp(powerValueOld, powerValue, animationTime));
				speedLabel.text = ""+Mathf.Round( Mathf.Lerp(speedValueOld, speedValue, animationTime));
				weightLabel.text = ""+Mathf.Round( Mathf.Lerp(weightValueOld, weightValue, animationTime));
				handlingLabel.text = ""+Mathf.Round( Mathf.Lerp(handlingValueOld, handlingValue, animationTime));
			}else{
				isAnimating = false;
				animationTime = 0;
			}
		}
	}
	
	public void setPower(float val){
		powFloat = val;
		
	}
	public void setSpeed(float val){
		speedFloat = val;
		
	}
	public void setWeight(float val){
		weightFloat = val;
	}
	public void setHandling(float val){
		
		handlingFloat = val;
	}
	
	public void setPowerValue(float val){
		
		// Keeps the previous number so the next animation counts from it. The first call starts
		// from 0.
		powerValueOld = powerValue;
		
		powerValue = val;
	}
	
	public void setSpeedValue(float val){
		
		speedValueOld = speedValue;
		speedValue = val;
		
	}
	public void setWeightValue(float val){
		weightValueOld = weightValue;
		weightValue = val;
		
	}
	public void setHandlingValue(float val){
		handlingValueOld = handlingValue;
		handlingValue = val;
	}
}
