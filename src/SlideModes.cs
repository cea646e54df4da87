/*
 * Pages a spring panel across three mode pages spaced 1500 apart and marks the current page.
 * Clicks are ignored while a slide runs. Completed clears the busy flag and lights the page dot
 * from the final offset.
 */
using UnityEngine;

public class SlideModes : MonoBehaviour {
	
	public enum directions{
		LEFT,
		RIGHT
	}
	public GameObject springPanel;
	public directions direction;
	
	public Sprite active;
	public Sprite inactive;
	
	public UI2DSprite[] pages;
	
	private bool isAnimated;
	
	private void OnClick(){
		if(isAnimated){
			return;
		}
		isAnimated = true;
		
		// Each click moves 1500 from the negated clip offset. Going left from offset 1500 springs
		// to -3000; going right from 1500 springs to 0.
		float offset = springPanel.GetComponent<UIPanel>().clipOffset.x;
		if(direction == directions.LEFT){
			// Offsets of 2900 or more count as the last page and offsets of 100 or less as the
			// first. At either end the busy flag clears at once.
			if(offset < 2900){
				SpringPanel tween = SpringPanel.Begin(springPanel,  new Vector3(offset*-1-1500, 0, 0), 6.0f);
				tween.onFinished = Completed;
			}else{
				isAnimated = false;
			}
		}else{
			if(offset > 100){
				SpringPanel tween = SpringPanel.Begin(springPanel,  new Vector3(offset*-1+1500, 0, 0), 6.0f);
				tween.onFinished = Completed;
			}else{
				isAnimated = false;
			}
		}
	}

	public void Completed(){
		isAnimated = false;
		float offset = springPanel.GetComponent<UIPanel>().clipOffset.x;
		Debug.Log(offset);
		foreach(UI2DSprite p in  pages){
			p.sprite2D = inactive;
		}
		// An offset under 100 is page 0, over 2000 is page 2, and anything else is page 1.
		if(offset < 100){
			pages[0].sprite2D = active;
		}else{
			if(offset > 2000){
				pages[2].sprite2D = active;
			}else{
				pages[1].sprite2D = active;
			}
		}
	}
}
