/*
 * Frees memory, resets the time scale to 1, and loads the Menu scene after a one-second wait.
 */
using UnityEngine;
using System.Collections;

public class PreMenu : MonoBehaviour {
	void Awake(){
		System.GC.Collect();
	}
	void Start () {
		Time.timeScale = 1;
		StartCoroutine("LoadMenu");
	}
	
	private IEnumerator LoadMenu(){


			yield return new WaitForSeconds(1f);
			Application.LoadLevel("Menu");
	}
	
}
