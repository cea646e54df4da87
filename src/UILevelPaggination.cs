/*
 * Lights the page dot whose object name matches the object the center-on-child component settled
 * on. Start appends onFinish to the centering-finished callback.
 */
using UnityEngine;

public class UILevelPaggination : MonoBehaviour {

	public Sprite active;
	public Sprite inactive;
	
	public UI2DSprite[] pages;
	
	public UICenterOnChild centerComp;
	
	void Start () {
		centerComp = gameObject.GetComponent<UICenterOnChild>();
		
		centerComp.onFinished = (centerComp.onFinished + onFinish);
	}
	

	void Update () {
	
	}
	
	private void onFinish(){
		foreach(UI2DSprite sprite in pages){
			if(sprite != null){
				sprite.sprite2D = inactive;
				if(sprite.gameObject.name == centerComp.centeredObject.name){
					sprite.sprite2D = active;
				}
			}
		}
	}
}
