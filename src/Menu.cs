/*
 * Drives the main menu's back buttons, open and close objects, and panel tweens. The Show*Back
 * methods show one back button, hide the open and close objects and reverse the menu's group 1
 * tweens. ShowMenu restores the menu and starts the menu camera. The help methods pair these with
 * MenuController and the main panel's group 2 tweens.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	private static Menu _instance = null;
	
	public GameObject mainPanel;
	public RemoveAdsButton removeAds;
	
	
	/// <summary>
	/// Looks up the object named Menu on first use and caches its component. It returns null while
	/// no such object exists.
	/// </summary>
	public static Menu getInstance()
	{
		if (_instance == null)
		{
			// now try finding
			GameObject go = GameObject.Find("Menu");
			if (go != null)
			{
				_instance = go.GetComponent<Menu>();
			}
			else
			{
				return null;
			}
		}
		
		return _instance;
	}
	
	public UILabel starsCount;
	
	public GameObject back;
	public GameObject helpback;
	public GameObject levelback;
	
	public GameObject menuOpen;
	public GameObject menuClose;

	public void Start(){		
	}
	
	public void ShowLevelBack(){
		NGUITools.SetActive(back, false);
		NGUITools.SetActive(levelback, true);
		NGUITools.SetActive(menuOpen, false);
		NGUITools.SetActive(menuClose, false);	
		
		CloseMenu();
	}
	
	public void ShowBack(){
		NGUITools.SetActive(back, true);
		NGUITools.SetActive(levelback, false);
		NGUITools.SetActive(menuOpen, false);
		NGUITools.SetActive(menuClose, false);	
		
		CloseMenu();
	}
	
	public void ShowHelpBack(){
		NGUITools.SetActive(helpback, true);
		NGUITools.SetActive(levelback, false);
		NGUITools.SetActive(menuOpen, false);
		NGUITools.SetActive(menuClose, false);
		
		CloseMenu();
	}
	
	public void ShowMenu(){
		removeAds.Refresh();
		NGUITools.SetActive(back, false);
		NGUITools.SetActive(helpback, false);
		NGUITools.SetActive(levelback, false);
		NGUITools.SetActive(menuOpen, true);
		NGUITools.SetActive(menuClose, true);
		
		// The open sprite is made fully opaque and the close sprite fully transparent, although
		// both objects are active.
		menuOpen.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 1);
		menuClose.GetComponent<UI2DSprite>().color = new Color(1f, 1f, 1f, 0);
		MenuCamera.getInstance().StartCamera();
	}
	
	
	public void CloseMenu(){
		
		NGUITools.SetActive(menuOpen, false);
		NGUITools.SetActive(menuClose, false);
		
		// Play(false) runs every group 1 tween on this object and its children in reverse.
		UIPlayTween tween = new UIPlayTween();
		tween.tweenTarget = this.gameObject;
		tween.tweenGroup = 1;
		tween.includeChildren = true;
		tween.Play(false);
	}
	
	public void CloseHelp(){
		ShowMenu();	
		MenuController.getInstance().closeHelp();
	}
	
	public void ShowHelp(){
		ShowHelpBack();	
		
		MenuController.getInstance().showHelp();
		
		// Reverses the main panel's group 2 tweens to move it aside while help shows.
		UIPlayTween tween = new UIPlayTween();
		tween.tweenTarget = mainPanel;
		tween.tweenGroup = 2;
		tween.includeChildren = true;
		tween.Play(false);	
	}

	public void purchaseSuccessful(){
		removeAds.Refresh();
	}
}
