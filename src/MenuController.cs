/*
 * Runs the main menu: panel sliding, the help and truck pagers, and popups switched on and off
 * with NGUITools. Awake fixes the page offsets: five help screens 1500 units apart and three
 * trucks 900 apart. The pagers read these by a 1-based screen number minus one. Show slides every
 * panel left by one step measured from DifficultyPanel, and blocks further calls until
 * onShowFinish clears the lock. onFinish matches the help screen number to the child that is
 * centered after a drag.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuController : MonoBehaviour {

	public GameObject helpPopup;
	public GameObject helpPanel;
	public GameObject helpLeftArrow;
	public GameObject helpRightArrow;
	private float[] helpPositions = new float[5];
	public GameObject[] panels;
	public GameObject buyPanel;
	public GameObject paymentInfoPanel;
	
	public GameObject infoPopup;
	public GameObject optionsPopup;
	public GameObject levelsWrapper;
	private GameObject levelTemplate;
	public GameObject currentPanel;
	public GameObject prevPanel;
	private float slideStep;
	
	public bool enablePushWoosh = true;
	
	public GameObject truck1Normal;
	public GameObject truck1Kids;
	public GameObject truck2Normal;
	public GameObject truck2Kids;	
	public GameObject trucksPanel;
	private float[] truckPositions = new float[3];
	public GameObject truckLeftArrow;
	public GameObject truckRightArrow;
	
	public GameObject menuOverlay;
	private int helpCounter = 0;
	
	public AudioClip music;
	
	private bool tweenIsActive = false;
	private static bool sAutoAuthenticate = true;
	
	private static bool isFirstEnter = true;
	
	private int currentHelpScreen = 1;
	private int currentTruckScreen = 1;
	
	
	private static MenuController _instance = null;
	public UICenterOnChild centerComp = null;
	
	/// <summary>
	/// Found lazily by the GameObject name "MenuController" and cached.
	/// </summary>
	public static MenuController getInstance() {
		if (null == _instance) {
			_instance = GameObject.Find("MenuController").GetComponent<MenuController>();
		}
		return _instance;
	}
	
	void Awake () {	
		// Sets time scale back to 1 so time-scaled code in the menu runs at normal speed.
		Time.timeScale = 1;
		// PUSH NOTIFICATIONS
		//------------------------------------------------------
		if (enablePushWoosh && gameObject.GetComponent<PushNotificationsAndroid> () == null) {
			// Added only when enablePushWoosh is set and the component is not already present.
			gameObject.AddComponent("PushNotificationsAndroid");
		}
		
		helpPositions[0] = 0;
		helpPositions[1] = -1500;
		helpPositions[2] = -3000;
		helpPositions[3] = -4500;
		helpPositions[4] = -6000;
		
		truckPositions[0] = 0;
		truckPositions[1] = -900;
		truckPositions[2] = -1800;
	}
	
	void Start () {		
		if(isFirstEnter){
			isFirstEnter = false;
		}
		// An ad is requested only while the "access" key is absent, and Init is skipped when no
		// network is reachable.
		if(!PlayerPrefs.HasKey("access")){
			MGAdsManager.getInstance().ShowAd("menu");
		}
		
		if( Application.internetReachability != NetworkReachability.NotReachable )
		{
			FacebookManager.Init();
		}
	}
	
	public void Show (string panelName) {
		// Requests made while a slide is running are dropped; onShowFinish clears the lock.
		if(tweenIsActive) {
			Debug.Log("is locked");
			return;
		}
		
		tweenIsActive = true;
		
		if(currentPanel != null){
			prevPanel = currentPanel;
		}
		
		// The step is read once from DifficultyPanel's x position and then reused. For example, at
		// x 1024 each call moves every panel 1024 units left, whatever panelName is.
		if(slideStep == 0){
			foreach(GameObject panel in panels){
				if(panel.name == "DifficultyPanel"){
					slideStep = panel.transform.localPosition.x;	
				}
			}	
		}
		
		
		foreach(GameObject panel in panels){
			TweenPosition tween = TweenPosition.Begin(panel, 0.3f, new Vector3(panel.transform.localPosition.x - slideStep,0,0));
			List<EventDelegate> finishDelegates = new List<EventDelegate>();
			// onShowFinish is attached to each panel's tween, so it runs once for every panel.
			EventDelegate.Add(finishDelegates, onShowFinish);
			tween.onFinished = finishDelegates;
			if(panel.name == panelName){
				currentPanel = panel;	
			}
			switch(panelName) {
				case "LevelsPanel":
					NGUITools.SetActive(levelsWrapper, true);
					break;
				case "DifficultyPanel":
					break;
			}
		}
		
	}
	
	public void onShowFinish () {	
		tweenIsActive = false;
		
		// Turns off the levels wrapper after sliding away from LevelsPanel; Show turns it on again
		// when it targets that panel.
		if(prevPanel != null){
			if(prevPanel.name == "LevelsPanel"){
				NGUITools.SetActive(levelsWrapper, false);
			}
		}
	}
	
	
	
	
	public void showAchievements(){
	}
	
	public void showScore(){
	}
	
	public void showRate(){
		Rate.getInstance().ratePopup.Show();
	}
	
	public void restoreInapps(){
	}
	
	
	public void showHelp(){
		NGUITools.SetActive(helpPopup, true);
		NGUITools.SetActive(helpLeftArrow, true);
		NGUITools.SetActive(helpRightArrow, true);
		
		if(currentHelpScreen == 1){
			NGUITools.SetActive(helpLeftArrow, false);
		}
		// The arrows hide at the ends: the left one on screen 1, the right one on the last of the
		// five.
		if(currentHelpScreen == helpPositions.Length){
			NGUITools.SetActive(helpRightArrow, false);
		}
	}
	
	public void closeHelp(){
		NGUITools.SetActive(helpPopup, false);
	}
	
	public void openInfo(){
		NGUITools.SetActive(infoPopup, true);
	}
	
	public void closeInfo(){
		NGUITools.SetActive(infoPopup, false);
	}
	
	public void openOptions(){
		NGUITools.SetActive(optionsPopup, true);
	}	
	
	public void closeOptions(){
		NGUITools.SetActive(optionsPopup, false);
	}
	
	
	
	public void nextHelp(){
		if (currentHelpScreen < helpPositions.Length) {
			currentHelpScreen ++;
			if(currentHelpScreen == helpPositions.Length){
				NGUITools.SetActive(helpRightArrow, false);
			} else {
				NGUITools.SetActive(helpRightArrow, true);
			}
			NGUITools.SetActive(helpLeftArrow, true);
			helpCounter++;
			// Example: moving from screen 2 to 3 springs the panel to helpPositions[2], x -3000,
			// keeping its y.
			SpringPanel.Begin(helpPanel, new Vector3(helpPositions[currentHelpScreen-1],helpPanel.transform.localPosition.y,0),6);
		}
	}
	
	public void prevHelp(){
		if (currentHelpScreen-1 > 0){
			currentHelpScreen --;
			if(currentHelpScreen == 1){
				NGUITools.SetActive(helpLeftArrow, false);
			} else {
				NGUITools.SetActive(helpLeftArrow, true);
			}
			NGUITools.SetActive(helpRightArrow, true);
			SpringPanel.Begin(helpPanel, new Vector3(helpPositions[currentHelpScreen-1],helpPanel.transform.localPosition.y,0),6);
		}		
	}
	

	public void nextTruck(){
		// Same paging as help, over three trucks 900 units apart.
		if (currentTruckScreen < truckPositions.Length) {
			currentTruckScreen ++;
			if(currentTruckScreen == truckPositions.Length){
				NGUITools.SetActive(truckRightArrow, false);
			} else {
				NGUITools.SetActive(truckRightArrow, true);
			}
			NGUITools.SetActive(truckLeftArrow, true);
			helpCounter++;
			SpringPanel.Begin(trucksPanel, new Vector3(truckPositions[currentTruckScreen-1],trucksPanel.transform.localPosition.y,0),6);
		}
	}
	
	public void prevTruck(){
		if (currentTruckScreen-1 > 0){
			currentTruckScreen --;
			if(currentTruckScreen == 1){
				NGUITools.SetActive(truckLeftArrow, false);
			} else {
				NGUITools.SetActive(truckLeftArrow, true);
			}
			NGUITools.SetActive(truckRightArrow, true);
			SpringPanel.Begin(trucksPanel, new Vector3(truckPositions[currentTruckScreen-1],trucksPanel.transform.localPosition.y,0),6);
		}		
	}
	
	
	public void onFinish(){
		NGUITools.SetActive(helpLeftArrow, true);
		NGUITools.SetActive(helpRightArrow, true);
		// centerComp must be set and have a centered object. Names other than Screen_1 to Screen_5
		// leave the screen number unchanged with both arrows shown.
		switch(centerComp.centeredObject.name){
			case "Screen_1":
				NGUITools.SetActive(helpLeftArrow, false);
				currentHelpScreen = 1;
				break;
			case "Screen_2":
				currentHelpScreen = 2;
				break;			
			case "Screen_3":
				currentHelpScreen = 3;
				break;	
			case "Screen_4":
				currentHelpScreen = 4;
				break;	
			case "Screen_5":
				currentHelpScreen = 5;
				NGUITools.SetActive(helpRightArrow, false);
				break;			
		}
	}
	
	public void hideBuyPopup(){
		NGUITools.SetActive(buyPanel, false);
	}
	
	
	
	public void showMenuOverlay(){
		// The overlay is optional; both overlay methods do nothing when it is unset.
		if(menuOverlay != null){
			NGUITools.SetActive(menuOverlay, true);
		}
	}
	
	public void hideMenuOverlay(){
		if(menuOverlay != null){
			NGUITools.SetActive(menuOverlay, false);
		}
	}


}
