/*
 * Polls for the Escape key's release every frame and acts by the loaded scene: it pauses in Game,
 * loads AfterMenu or quits on Init and Menu, and quits anywhere else.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			switch(Application.loadedLevelName){
			case "Game":
				GameController.getInstance().pauseGame();
				break;
			case "Init":
			case "Menu":
				if(MGAdsManager.getInstance().isCached( "menulast" )){
					Application.LoadLevel("AfterMenu");
				}else{
					Application.Quit();
				}
				break;
			default:
				Application.Quit();
				break;
			}
		}
	}
}
