/*
 * A component that persists across scenes and sets up shared services once. Start creates the
 * payment system and a SoundManager object only if no objects with those names exist, then starts
 * the menu music. After every scene load it plays the menu music again if the scene is "Menu", and
 * it unmutes music each time. Pressing Space saves a screenshot named after the current scene.
 */
using UnityEngine;

public class ScreenController : MonoBehaviour {

	public Store storeObject;
	public AudioClip menuMusic;
	public AudioClip sparkSound;
	public AudioClip tapSound;
	private float serverLoadTimer = 0f;
	private bool isSeverPending = false;
	private bool isSeverConnected = false;
	private float severTimeout = 2.0f;
	private bool isFirstPause = true;

	public SingleTruck currentTruck;
	public SingleMode currentMode;
	public SingleLevel currentLevel;

	public string menuCurrentSceneView = "start";

	static ScreenController _instance = null;

	void Awake(){
		DontDestroyOnLoad( gameObject );
		// Stops the device screen from dimming while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public static ScreenController getInstance(){
		if (_instance == null){
			GameObject go = GameObject.Find("ScreenController");
			// Returns null if no object named "ScreenController" exists. It looks again on the
			// next call, because only a found instance is cached.
			if (go != null) _instance = go.GetComponent<ScreenController>();
		}
		return _instance;
	}

	void Start () {

		// The check is by object name, so initialization is skipped whenever an object called
		// "PaymentSystem" is already in the scene.
		if (GameObject.Find("PaymentSystem") == null){
			MGPaymentSystem.getInstance().store = storeObject;
			MGPaymentSystem.getInstance().init();
		}

		if (GameObject.Find ("SoundManager") == null){
			GameObject soundManager	= new GameObject( "SoundManager" );
			AudioSource musicSource 	= soundManager.AddComponent<AudioSource>();
			// The first AudioSource becomes the music source and the second the sound source, as
			// the setters below assign them.
			AudioSource soundSource 	= soundManager.AddComponent<AudioSource>();
			
			// Keeping the object across scenes means the name check above finds it later, so no
			// second SoundManager is built.
			DontDestroyOnLoad( soundManager );
			
			SoundManager.getInstance().SetMusicSource( musicSource );
			SoundManager.getInstance().SetSoundSource( soundSource );
			SoundManager.getInstance().SetSound("tap", tapSound);
			SoundManager.getInstance().SetSound("spark", sparkSound);

			// Comes after SetMusicSource, because PlayMusic does nothing without a music source.
			SoundManager.getInstance().PlayMusic(menuMusic);
		}
	}
	
	void Update () {
		if (Input.GetKeyUp(KeyCode.Space)){
			// The same scene always produces the same file name, so a later press overwrites the
			// earlier screenshot.
			Application.CaptureScreenshot(Application.loadedLevelName + "-iphone5.png");
		}
	}

	void OnLevelWasLoaded() {
		if (Application.loadedLevelName == "Menu") {
			SoundManager.getInstance().PlayMusic(menuMusic);
		}

		// Runs on every scene load, unmuting music and saving "MusicMute" as 0.
		SoundManager.getInstance().MuteMusic(false);
	}

	void OnEnable() {
	}

	void HandleOnGameAdCached (string network, string placement){
		Debug.Log ("HandleOnGameAdCached "+network + " " + placement);
	}

	void OnApplicationQuit(){

	}

	void OnDisable() {

	}
}
