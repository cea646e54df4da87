/*
 * Switches the menu from mode selection to level selection. It reverses this panel's group 0
 * tweens, shows the level back button, activates the levels panel and plays its tweens forward,
 * then initializes it.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {

	public LevelsSelection levelsSelection;

	private static ModeSelection _instance = null;
	
	/// <summary>
	/// Finds the object named ModeSelection on first use and caches its component.
	/// </summary>
	public static ModeSelection getInstance()
	{
		if (_instance == null)
		{
			_instance = GameObject.Find("ModeSelection").GetComponent<ModeSelection>();
		}
		
		return _instance;
	}
	
	public void OpenLevels(){
		
		UIPlayTween tween = new UIPlayTween();
		tween.tweenGroup = 0;
		tween.tweenTarget = this.gameObject;
		tween.Play(false);
		
		Menu.getInstance().ShowLevelBack();
		
		NGUITools.SetActive(levelsSelection.gameObject, true);
		
		UIPlayTween levelsTween = new UIPlayTween();
		levelsTween.tweenGroup = 0;
		levelsTween.tweenTarget = levelsSelection.gameObject;
		levelsTween.Play(true);
		levelsSelection.Init();
	}
}
