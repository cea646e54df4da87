/*
 * Shows a timed indicator with an icon. showTimer resets the timer and enables the indicator, icon
 * and top object; Update then advances the timer, fills the sprite when animated, and hides all
 * three once the duration passes.
 */
using UnityEngine;

public class ClockFill : MonoBehaviour {
	public UI2DSprite fill;
	public GameObject top;

	private GameObject _currentIcon;
	private bool active;
	
	private float timer;
	
	public float animationTime = 3;
	
	public bool _isAnimated = true;
	
	public void showTimer(GameObject icon, bool isAnimated = true) {
		this.timer = 0;
		this._isAnimated = isAnimated;
		this.active = true;
		// Animated timers last 3 seconds and static ones 5, replacing any inspector value of
		// animationTime.
		if (isAnimated) {
			animationTime = 3;
		} else {
			animationTime = 5;
		}
		this._currentIcon = icon;
		NGUITools.SetActive(this.gameObject, true);
		NGUITools.SetActive(this._currentIcon, true);
		NGUITools.SetActive(this.top, true);
	}
	
	public void hideTimer() {
		NGUITools.SetActive(this.gameObject, false);
		NGUITools.SetActive(this._currentIcon, false);
		NGUITools.SetActive(this.top, false);
	}
	
	void OnEnable()
	{
		
	}
	
	void Update ()
	{
		if(this.active) {
			timer += Time.deltaTime;
			if (this._isAnimated) {
				// E.g. 1.5 s into a 3 s timer gives a fill of 0.5; Lerp clamps, so it stays at 1
				// afterwards.
				this.fill.fillAmount = Mathf.Lerp(0, 1, timer / animationTime);
			}
				
			if(timer > animationTime) {
				timer = 0;
				this.active = false;
				NGUITools.SetActive(this.gameObject, false);
				NGUITools.SetActive(this.top, false);
				NGUITools.SetActive(this._currentIcon, false);
			}
		}
	}
}
