using UnityEngine;

/// <summary>
/// Shows the tutorial popup the first time a game starts.
/// </summary>
public class Tutorials : MonoBehaviour {

	public GameObject popup;

	private static Tutorials _instance = null;

	public static Tutorials getInstance(){
		if(_instance == null && GameObject.Find ("Tutorials") != null ){
			_instance = GameObject.Find ("Tutorials").GetComponent<Tutorials> ();
		}
		return Tutorials._instance;
	}

	public void checkTutorials(){
		if(!PlayerPrefs.HasKey("tutorial_shown")){
			PlayerPrefs.SetInt("tutorial_shown", 1);
			NGUITools.SetActive(popup, true);
		}else{
			NGUITools.SetActive(popup, false);
		}
	}
}
