using UnityEngine;

/// <summary>
/// One camera view of the game; setActive shows its view and hides the others.
/// </summary>
public class UICameraOrientation : MonoBehaviour {

	public GameObject view;

	public void setActive(){
		foreach(UICameraOrientation o in GameObject.FindObjectsOfType<UICameraOrientation>()){
			NGUITools.SetActive(o.view, o == this);
		}
	}
}
