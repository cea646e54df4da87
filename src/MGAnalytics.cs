/*
 * Keeps a Google Analytics session and a custom HTTP event feed alive across scene loads. Awake
 * opens the session, OnDisable closes it, and each loaded level logs its scene name as a screen.
 * Init must run before any EVENTTYPE overload of LogEvent. It stores the config and a snapshot of
 * device details, then sends an INIT event. Later events copy the "UID" from that snapshot.
 * SendData turns an event type and a dictionary into one GET request and logs either the error or
 * the response text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MGAnalytics : MonoBehaviour {

	private MGAdsConfig 	mgConfig;
	private GoogleAnalyticsV3 	googleAnalytics;
	/// <summary>
	/// Filled by Init. The EVENTTYPE overloads of LogEvent read its "UID" entry, so they fail if
	/// Init has not run yet.
	/// </summary>
	private Dictionary<string, string> parameters;

	public Store			store;

	/* EVENT TYPES */
	public enum EVENTTYPE{
		INIT,
		CLICK,
		ADCLICK,
		PURCHASE
	}

	/// <summary>
	/// Reads the device details once, when it is constructed. getInfo returns that same dictionary
	/// rather than a fresh one.
	/// </summary>
	private class MGSystemInfo{

		private Dictionary<string, string> parameters;
		public MGSystemInfo(){

			parameters = new Dictionary<string, string>();

			Debug.Log(SystemInfo.deviceModel);
			Debug.Log(SystemInfo.graphicsDeviceName);
			Debug.Log(SystemInfo.operatingSystem);

			parameters["UID"] = SystemInfo.deviceUniqueIdentifier;
			parameters["device"] = SystemInfo.deviceModel;
			parameters["graphics"] = SystemInfo.graphicsDeviceName;
			parameters["graphicsRam"] = SystemInfo.graphicsMemorySize.ToString();
			parameters["os"] = SystemInfo.operatingSystem;
			parameters["ram"] = SystemInfo.systemMemorySize.ToString();
		}

		public Dictionary<string, string> getInfo(){
			return parameters;
		}
	}

	static MGAnalytics _instance = null;

	void Awake(){
		// Renaming the object is what lets getInstance find it with
		// GameObject.Find("MGAnalytics").
		DontDestroyOnLoad( gameObject );
		gameObject.name = "MGAnalytics";

		if (googleAnalytics == null){
			// Expects a GoogleAnalyticsV3 component on the same GameObject. If there is none,
			// StartSession below throws.
			googleAnalytics = gameObject.GetComponent<GoogleAnalyticsV3>();
		}
		googleAnalytics.StartSession();
	}

	void Start(){

	}

	void OnEnable() {
	}

	void OnDisable() {
		googleAnalytics.StopSession();
	}

	void OnLevelWasLoaded(){
		googleAnalytics.LogScreen(Application.loadedLevelName);
	}

	public static MGAnalytics getInstance(){
		if ( _instance == null ){
			// Relies on Awake having already renamed the object, and caches the first match.
			_instance = GameObject.Find("MGAnalytics").GetComponent<MGAnalytics>();
		}
		return _instance;
	}

	public void Init( MGAdsConfig config ) {
		mgConfig = config;
		parameters = new MGSystemInfo().getInfo();
		StartCoroutine( SendData( EVENTTYPE.INIT, parameters ) );
	}

	public void LogEvent( string eventName, bool isTimed ){

	}

	public void LogEvent( string eventName, string eventAction, string eventLabel, long value ) {
		googleAnalytics.LogEvent(eventName, eventAction, eventLabel, value);
	}

	public void LogEvent( EVENTTYPE eventType ) {
		Dictionary<string, string> param = new Dictionary<string, string>();
		param["UID"] = parameters["UID"];
		StartCoroutine( SendData( eventType, param ) );
	}

	public void LogEvent( EVENTTYPE eventType, Dictionary<string, string> param ) {
		// Writes the UID into the caller's own dictionary, so the caller sees that change.
		param["UID"] = parameters["UID"];
		StartCoroutine( SendData( eventType, param ) );
	}

	public void LogItem(){

	}

	public void EventWithParameters( string eventName, Dictionary<string, string> parameters, bool isTimed ){

	}

	public void EndTimedEvent( string eventName ){

	}

	/// <summary>
	/// Values are URL-escaped, so spaces become '+'. For example, device "iPhone 5" becomes
	/// "&amp;device=iPhone+5". The t parameter is seconds since startup.
	/// </summary>
	private IEnumerator SendData( EVENTTYPE eventType, Dictionary<string, string> parameters ) {
		string paramStr = string.Empty;
		paramStr += "&event=" + eventType.ToString();
		foreach (KeyValuePair<string, string> kvp in parameters) {
			paramStr += "&"+kvp.Key+"="+WWW.EscapeURL(kvp.Value);
		}

		// Only values go through EscapeURL, so this replacement also covers any spaces in keys.
		paramStr = paramStr.Replace(" ", "+");
		// The id comes from the config passed to Init. paramStr already starts with "&", so it
		// appends directly after the t value.
		WWW www = new WWW("http://ads.analytics.example/apps/event/?id="+mgConfig.xmlId+"&v=1&t="+Time.time+paramStr);
		
		// Suspends the coroutine until the request finishes, so error and text are read only after
		// completion.
		yield return www;

	    if (www.error != null) {
	    	Debug.LogError(www.error);
	    } else {
	    	Debug.Log(www.text);
	    }
	}

	public static void purchaseSuccessful(GooglePurchase transaction){
	}

}
