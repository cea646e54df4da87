/*
 * Loads the Menu scene additively while widening a clipped foreground as a progress bar. It
 * destroys this loader's root object when loading is done.
 */
using UnityEngine;
using System.Collections;

public class PreInit : MonoBehaviour {

	AsyncOperation async;
	public GameObject rootGameObject;
	public GameObject foreground;
	private int spriteWidth;
	
	void Start () {
		StartCoroutine("LoadMenu");	
		
		spriteWidth = foreground.GetComponent<UI2DSprite>().width;
		foreground.GetComponent<UIPanel>().baseClipRegion = new Vector4(0,0,0, 14);
	}
	
	private IEnumerator LoadMenu(){

			async = Application.LoadLevelAdditiveAsync("Menu");
			yield return async;

	}
	void Update(){
		if(async != null){
			// The clip width is progress times the sprite width, centred by the x offset. For
			// example, width 400 at progress 0.5 gives width 200 at offset -100.
			if(async.progress*spriteWidth > 1){
				foreground.GetComponent<UIPanel>().baseClipRegion = new Vector4((spriteWidth - async.progress*spriteWidth)/-2, 0, async.progress*spriteWidth, 14);
			}
			if(async.isDone){
				Destroy(rootGameObject);
			}
			
		}
	}
	
}
