/*
 * Holds the in-game UI panels and toggles them. GameController calls the show methods when its
 * status changes, and other scripts find this component through getInstance by object name. The
 * end and lost panels are hidden on enable and again on every OnResetLevel.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {

    public GameObject attachTrailer;
    public GameObject lostCollisionPanel;
    public GameObject lostTimePanel;
    public GameObject endPanel;
    public GameObject pausePanel;
    public GameObject settingsPanel;
    public GameObject infoPanel;
    public GameObject confirmPanel;

    public UITimer uiTimer;

    public UICameraOrientation[] orientations;

    private static GameUIController _instance = null;

    public AchievementsUnlocked achievementUnlocked;

    public static GameUIController getInstance(){
        if(_instance == null && GameObject.Find ("GameUIController") != null ){
            _instance = GameObject.Find ("GameUIController").GetComponent<GameUIController> ();
        }   
        
        return GameUIController._instance;
    }

	void OnEnable () {
        GameController.OnResetLevel += new GameController.ResetLevel (HandleOnResetLevel);
		// Called directly as well, so the panels start hidden before any level reset happens.
		HandleOnResetLevel ();
	}
	
	void OnDisable () {
        GameController.OnResetLevel -= new GameController.ResetLevel (HandleOnResetLevel);
	}

    void HandleOnResetLevel(){
        NGUITools.SetActive(endPanel, false);
        NGUITools.SetActive(lostTimePanel, false);
        NGUITools.SetActive(lostCollisionPanel, false);
    }

    public void Init (){
        
        foreach(UICameraOrientation camOrient in orientations){
            // Matches by GameObject name, so only an orientation object named exactly "Bottom" is
            // activated.
            if(camOrient.name == "Bottom"){
                camOrient.setActive();
            }
        }
        NGUITools.SetActive(attachTrailer,false);
        NGUITools.SetActive(endPanel,false);
    }

    void Start () {
        NGUITools.SetActive(lostTimePanel, false);
        NGUITools.SetActive(lostCollisionPanel,false);
    }

    public void showRate(){
        Rate.getInstance().ratePopup.Show();
    }

    /// <summary>
    /// Goes through GameController so that the time scale and UI timer pause together with the
    /// panel. HidePause reverses both.
    /// </summary>
    public void ShowPause(){
        GameController.getInstance().pauseGame();
        NGUITools.SetActive(pausePanel, true);
    }

    public void HidePause(){
        GameController.getInstance().unpauseGame();
        NGUITools.SetActive(pausePanel, false);
    }

    public void ShowEndPanel(){
        NGUITools.SetActive(endPanel, true);
    }

    public void HideEndPanel(){
        NGUITools.SetActive(endPanel, false);
    }

    public void ShowTimeLostPanel(){
        NGUITools.SetActive(lostTimePanel, true);
    }

    public void ShowCollisionLostPanel(){
        NGUITools.SetActive(lostCollisionPanel, true);
    }
    
    /// <summary>
    /// Hides endPanel and both lost panels.
    /// </summary>
    public void HideLostPanel(){
        NGUITools.SetActive(endPanel, false);
        NGUITools.SetActive(lostTimePanel, false);
        NGUITools.SetActive(lostCollisionPanel, false);
    }

    public void showScore(){

    }

    public void ShowUnlocked(string type){
        achievementUnlocked.OpenPopup(type);
    }
}
