/*
 * Holds the per-scene game state. It loads the level and truck chosen in ScreenController, places
 * the truck at the level's spawn point, and moves through a status state machine in changeStatus
 * that sets the time scale, the UI timer and the result panels. Other scripts reach it through
 * getInstance and subscribe to the static OnResetLevel event, which restartGame raises so they can
 * clear per-attempt state. nextLevel and nextSkipedLevel destroy the current level and truck,
 * rebuild both, and then go through restartGame. timer counts only while RUNNING, and together
 * with the UI timer it feeds the star and score calculations.
 */
using UnityEngine;

public class GameController : MonoBehaviour {

    #region Status

    public enum status{
        START,          // Starting a new game
        RUNNING,        // Game is running
        ONPOSITION,     // Truck has arrived to position and waits for confirmation
        WON,            // Truck succesfully parked
		LOST,
		PAUSE,			// Game paused
		LOST_TIME_ELAPSED,
		LOST_COLLISION
    }
    #endregion

    #region PublicVariables

    public CameraFollow cameraFollow;
    
    /// <summary>
    /// Reset to 0 on every START status.
    /// </summary>
    public int checkpointsActive = 0;

    public bool isTruckIdle = false;

    public GameObject level;
    public GameObject truck;
    public GameObject trailer;

    #endregion
    #region PrivateVariables
    /// <summary>
    /// Static, and reset in Awake and on level changes but not by restartGame.
    /// </summary>
    public static int checkpointsCounter;

    private status	_currentStatus;

    public bool gameStarted = false;
    
    public float timer = 0;

    [HideInInspector]
    public int failPoints = 0;
    [HideInInspector]
    public int failTime = 0; // time in secs
    [HideInInspector]
    public int goodPoints = 0;
    [HideInInspector]
    public int goodTime = 0;

    private static GameController _instance = null;

	private bool paused = false;

    public SingleLevel nextLevelObject;
    public GameObject rain;



    public Inapp skipInapp;
    


    #endregion

    #region events

    public delegate void ResetLevel();
    /// <summary>
    /// Static, so subscribers on any object receive it. It is raised only from restartGame.
    /// </summary>
    public static event ResetLevel OnResetLevel;
    
    #endregion



    #region Init
    /// <summary>
    /// The level loads first because the spawn transform comes from its GameLevel.
    /// Controllers.Restart runs only after truck holds the spawned instance, because it reads this
    /// field.
    /// </summary>
    void Awake(){
        checkpointsCounter = 0;
        level = ScreenController.getInstance().currentLevel.LoadLevel();
        truck = ScreenController.getInstance().currentTruck.LoadVehicle();
        // AddChild instantiates the loaded prefab under the "Truck" object, and truck is replaced
        // by that instance.
        truck = NGUITools.AddChild(GameObject.Find("Truck"), truck);
        truck.transform.position = level.GetComponent<GameLevel>().GetVehiclePosition().position;
        truck.transform.rotation = level.GetComponent<GameLevel>().GetVehiclePosition().rotation;

        SoundManager.getInstance().PlayMusic(null);
        Controllers.getInstance().Restart();
        cameraFollow.Init(truck);


        // EXAM and NORMAL share daylight without rain; WEATHER goes fully dark with rain on.
        switch(ScreenController.getInstance().currentMode.difficulty){
        case Modes.ModeTypes.EXAM:
        case Modes.ModeTypes.NORMAL:
            RenderSettings.ambientLight = new Color(142.0f/255.0f, 142.0f/255.0f, 142.0f/255.0f, 1);
            NGUITools.SetActive(rain, false);
            break;
        case Modes.ModeTypes.WEATHER:
            RenderSettings.ambientLight = new Color(0, 0, 0, 1);
            NGUITools.SetActive(rain, true);
            break;
        }
        

        Tutorials.getInstance().checkTutorials();

        GameIcons.getInstance().showOnStart();
    }
    
    void Start() {
		changeStatus(status.START);
    }
    #endregion



    void Update () {
        if(Input.GetKeyUp(KeyCode.Space)){
            Application.CaptureScreenshot(Application.loadedLevelName+"-4-iphone5.png");
        }

		// Advances by scaled delta time, so with a time scale of 0.9 it measures game time, and it
		// counts only while RUNNING.
		if(_currentStatus == status.RUNNING) timer += Time.deltaTime;
    }

    void OnApplicationPause(){
        if (_currentStatus == status.RUNNING) { 
            // A run interrupted by the application pausing is sent into the pause menu, and with
            // it the PAUSE status.
            GameUIController.getInstance().ShowPause();
        }
    }

    public static GameController getInstance(){
		if(_instance == null && GameObject.Find ("GameController") != null ){
			_instance = GameObject.Find ("GameController").GetComponent<GameController> ();
		} 

		return GameController._instance; 
	}

    
    /// <summary>
    /// Resets the vehicle and puts it back at the spawn point, notifies subscribers, and then
    /// enters START, which clears the counters and the timer.
    /// </summary>
    public void restartGame(){
        truck.GetComponent<Vehicle>().restart();
        GameLevel gameLevel = level.GetComponent<GameLevel>();
        truck.transform.position = gameLevel.GetVehiclePosition ().position;
        truck.transform.rotation = gameLevel.GetVehiclePosition ().rotation;

        if(OnResetLevel != null) OnResetLevel();


        Controllers.getInstance().Restart();
        changeStatus(status.START);
    }

    /// <summary>
    /// Uses nextLevelObject, which EndPanel sets after a win that has a following level.
    /// </summary>
    public void nextLevel(){
        ScreenController.getInstance().currentLevel = nextLevelObject;
        checkpointsCounter = 0;

        GameLevel[] levels = GameObject.FindObjectsOfType<GameLevel>();
        foreach(GameLevel lvl in levels){
            Destroy(lvl.gameObject);
        }

        level = ScreenController.getInstance().currentLevel.LoadLevel();

        GameObject parent = GameObject.Find("Truck");
 
        // The count is taken before the loop. Destroy takes effect at the end of the frame, so the
        // children and their indexes stay in place while the loop runs.
        int count = parent.transform.childCount;
        for(int i = 0; i < count; i++ )
        {
            // this will destroy the child objects
            Destroy( parent.transform.GetChild(i).gameObject );
        }

        truck = ScreenController.getInstance().currentTruck.LoadVehicle();
        truck = NGUITools.AddChild(parent, truck);


        Controllers.getInstance().Restart();
        cameraFollow.Init(truck);
        // restartGame places the new truck at the new level's spawn point and raises OnResetLevel.
        restartGame();
        
        Tutorials.getInstance().checkTutorials();

        GameIcons.getInstance().showOnStart();
    }

    /// <summary>
    /// Asks the current mode for the next level instead of using the nextLevelObject field, which
    /// the local variable shadows. Nothing happens when the mode has no next level.
    /// </summary>
    public void nextSkipedLevel(){
        checkpointsCounter = 0;

        SingleLevel nextLevelObject = ScreenController.getInstance().currentMode.getNextLevel();
        Debug.Log ("nextLevelObject" + nextLevelObject);

        if(nextLevelObject != null){

            nextLevelObject.unlocked = true;
            ScreenController.getInstance().currentLevel = nextLevelObject;
            checkpointsCounter = 0;
            
            GameLevel[] levels = GameObject.FindObjectsOfType<GameLevel>();
            foreach(GameLevel lvl in levels){
                Destroy(lvl.gameObject);
            }
            
            level = ScreenController.getInstance().currentLevel.LoadLevel();
            
            GameObject parent = GameObject.Find("Truck");
            
            int count = parent.transform.childCount;
            for(int i = 0; i < count; i++ )
            {
                // this will destroy the child objects
                Destroy( parent.transform.GetChild(i).gameObject );
            }
            
            truck = ScreenController.getInstance().currentTruck.LoadVehicle();
            truck = NGUITools.AddChild(parent, truck);
            
            
            Controllers.getInstance().Restart();
            cameraFollow.Init(truck);
            restartGame();
            
            Tutorials.getInstance().checkTutorials();
            
            GameIcons.getInstance().showOnStart();
        }
    }

	public void shareScore (){
	}

	public void pauseGame(){ 
        if(!PlayerPrefs.HasKey("access")) MGAdsManager.getInstance().ShowAd("gamepause");
		changeStatus (status.PAUSE); 
	}

	public void unpauseGame() {
        resetControllers();
		changeStatus (status.RUNNING);
	}

	void resetControllers(){
		Controllers.getInstance ().ShowActiveController ();
		Controllers.getInstance ().ShowGearShift ();
	}

    public status getStatus(){
        return _currentStatus;
    }

    /// <summary>
    /// Counts a penalty and passes its seconds to the UI timer. setGoodTime below mirrors this with
    /// a bonus.
    /// </summary>
    public void setFailTime(int t){
        failPoints++;
        failTime += t;
        GameUIController.getInstance().uiTimer.addTime(t);
    }

    public void setGoodTime(int t){
        goodPoints++;
        goodTime += t;
        GameUIController.getInstance().uiTimer.removeTime(t);
    }

	public void changeStatus(status st ) {
		_currentStatus = st;

		switch(st)
		{
		case status.START:
			// START and RUNNING use a time scale of 0.9. PAUSE and the lost states freeze time at
			// 0, while WON leaves the time scale as it is.
			Time.timeScale = 0.9f;
			timer = 0;
            failTime = 0;
            goodTime = 0;
            goodPoints = 0;
            gameStarted = false;
            GameUIController.getInstance().uiTimer.initTimer();
            checkpointsActive = 0;
            failPoints = 0;
            resetControllers();
			break;
		case status.RUNNING:
			gameStarted = true;
			Time.timeScale = 0.9f;
            truck.GetComponent<Vehicle>().activate();
            GameUIController.getInstance().uiTimer.startTimer();
			break;
		case status.ONPOSITION:



			break;
		case status.PAUSE:
			Time.timeScale = 0.0f;
			GameUIController.getInstance().uiTimer.pauseTimer();
			break;
		case status.WON:
            GameUIController.getInstance().ShowEndPanel();
			GameUIController.getInstance().uiTimer.pauseTimer();
            truck.GetComponent<Vehicle>().disable();
			break;
		case status.LOST:
        // LOST and LOST_TIME_ELAPSED share the time-lost panel.
        case status.LOST_TIME_ELAPSED:
            GameUIController.getInstance().ShowTimeLostPanel();
			GameUIController.getInstance().uiTimer.pauseTimer();
			Time.timeScale = 0.0f;
			break;
        case status.LOST_COLLISION:
            GameUIController.getInstance().ShowCollisionLostPanel();
            GameUIController.getInstance().uiTimer.pauseTimer();
            Time.timeScale = 0.0f;
            break;
		}
        
	}


    public void skipLevel(){
        MGPaymentSystem.getInstance().buyItem(skipInapp, gameObject);
    }
    /// <summary>
    /// Calls nextSkipedLevel, which unlocks and loads the mode's next level.
    /// </summary>
    public void purchaseSuccessful(){
        nextSkipedLevel();
    }

}
