/*
 * Loading scene that frees memory on wake, restores the normal time scale, and loads the Game
 * scene after one second.
 */
using UnityEngine;
using System.Collections;

public class PreGame : MonoBehaviour {
	void Awake(){
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	void Start () {
		Time.timeScale = 1;
		StartCoroutine("LoadGame");
	}
	
	private IEnumerator LoadGame(){
			yield return new WaitForSeconds(1f);
			Application.LoadLevel("Game");
	}	
}
