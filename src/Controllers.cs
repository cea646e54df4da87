/*
 * Turns on-screen control presses into throttle, steering and handbrake input for the truck's
 * MobileCarController, and keeps control preferences in PlayerPrefs. Restart must run before any
 * button handler, because it caches the MobileCarController from GameController's current truck.
 * Steering runs in three coroutines started and stopped by name: pressing a side stops the other
 * side and SteerIdle, and releasing starts SteerIdle, which eases the steer value back to zero.
 * Static accessors persist sensitivity, gear-shift presence and the chosen control scheme, which
 * is stored as four 0/1 flags, one per scheme. ShowActiveController and ShowGearShift then enable
 * only the matching UI objects.
 */
using UnityEngine;
using System.Collections;

public class Controllers : MonoBehaviour {

    /// <summary>
    /// Static copy of the last scheme read by getActiveController or written by setController.
    /// </summary>
    public static controllerTypes activeController;
    public enum controllerTypes{
        LEFT,
        RIGHT,
        TILE,
        WHEEL

    }

    #region PublicVariables

    public GameObject[] controllersUI;

    public GameObject gearShift;

    #endregion
    #region PrivateVariables

    private static bool _gearshift;
    /// <summary>
    /// Filled lazily by getInstance and never cleared afterwards.
    /// </summary>
    private static Controllers _instance = null;
    
    /// <summary>
    /// Default written to PlayerPrefs the first time getSensitivity finds no stored key.
    /// </summary>
    private static float _sensitivity = 0.5f;

    private MobileCarController mobileCtrl;

    private bool isSteeringLeft = false;
    private bool isSteeringRight = false;
    private float steeringLeftTime = 0;
    private float steeringRightTime = 0;
    /// <summary>
    /// Lerp factor for returning to center. SteerIdle seeds it from the current steer value.
    /// </summary>
    private float steeringIdleTime;

    #endregion
    #region Init
    void Start()
    {
        Restart();
    }

    /// <summary>
    /// Called again whenever GameController replaces the truck, so the cached controller follows
    /// the new vehicle.
    /// </summary>
    public void Restart()
    {
        mobileCtrl = GameController.getInstance().truck.GetComponent<MobileCarController>();
    }
    #endregion

    public static Controllers getInstance(){
        // Returns null while no object named "Controlls" exists and nothing is cached yet.
        if(_instance == null && GameObject.Find ("Controlls") != null )
        {
            _instance = GameObject.Find ("Controlls").GetComponent<Controllers> ();
        }
        
        return Controllers._instance; 
    }

    public static float getSensitivity(){
        // The first call stores the default. Later calls overwrite the static field with the
        // stored value.
        if (!PlayerPrefs.HasKey("Controlls_Sensitivity")) {
            PlayerPrefs.SetFloat("Controlls_Sensitivity", _sensitivity);
        } else {
            _sensitivity = PlayerPrefs.GetFloat ("Controlls_Sensitivity");
        }
        return Controllers._sensitivity;
    }
    public static void setSensitivity(float sens){
        PlayerPrefs.SetFloat("Controlls_Sensitivity", sens);
        _sensitivity = sens;
    }

    public static void setGearShift(bool hasGearShift){
        if (hasGearShift) { 
            PlayerPrefs.SetInt("Controlls_GearShift",1);
        } else {
            PlayerPrefs.SetInt("Controlls_GearShift", 0);
        }
        Controllers._gearshift = hasGearShift;
    }

    public static bool getGearShift(){
        // A missing key is saved as 0, so the gear shift is off by default. Any nonzero stored
        // value counts as on.
        if (!PlayerPrefs.HasKey("Controlls_GearShift")) {
            PlayerPrefs.SetInt("Controlls_GearShift", 0);
            Controllers._gearshift = false;
        } else {
            if(PlayerPrefs.GetInt("Controlls_GearShift") == 0){
                Controllers._gearshift = false;
            } else {
                Controllers._gearshift = true;
            }
        }
        return Controllers._gearshift;
    }
        
    #region Controllers Buttons
    public void setThrottle(){
        mobileCtrl.setThrottle();
    }
    public void unsetThrottle(){
        mobileCtrl.unsetThrottle();
    }
    
    public void setSteerLeft(){
        // The guard keeps a held button from restarting its coroutine. Stopping SteerRight and
        // SteerIdle leaves SteerLeft as the only coroutine writing the steer value.
        if (!isSteeringLeft) {
            isSteeringLeft = true;
            isSteeringRight = false;
            StopCoroutine("SteerRight");
            StopCoroutine("SteerIdle");
            StartCoroutine("SteerLeft");
        }
    }
    public  void unsetSteerLeft(){
        isSteeringLeft = false;
        StopCoroutine("SteerLeft");
        StartCoroutine("SteerIdle");
        // Reset so that the next press starts its lerp factor from zero again.
        steeringLeftTime = 0;
    }
    
    public void setSteerRight(){
        if (!isSteeringRight) {
            isSteeringRight = true;
            isSteeringLeft = false;
            StopCoroutine("SteerIdle");
            StopCoroutine("SteerLeft");
            StartCoroutine("SteerRight");
        } 
    }
    public void unsetSteerRight(){
        isSteeringRight = false;
        StopCoroutine("SteerRight");
        StartCoroutine("SteerIdle");
        steeringRightTime = 0;
    }
    
    public void setHandBrake(){
        mobileCtrl.setHandBrake();
    }
    public void unsetHandBrake(){
        mobileCtrl.unsetHandBrake();
    }
    #endregion
    #region Coroutines

    IEnumerator SteerIdle(){
        // The factor is seeded at 1 minus the distance from center. For example, steer 0.3 gives
        // 0.7 and steer -0.8 gives 0.2, so a wheel near center snaps back almost at once.
        if (mobileCtrl.getSteerValue() > 0) {
            steeringIdleTime = 1 - mobileCtrl.getSteerValue();
        } else {
            steeringIdleTime = 1 + mobileCtrl.getSteerValue();
        }
        
        // Mathf.Lerp clamps its factor to 1. Once steeringIdleTime reaches 1, the value becomes
        // exactly 0 and the loop ends.
        while(mobileCtrl.getSteerValue() != 0){
            steeringIdleTime += Time.deltaTime;
            mobileCtrl.setSteerValue(Mathf.Lerp(mobileCtrl.getSteerValue(), 0, steeringIdleTime));
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator SteerLeft(){
        // steeringLeftTime starts at 0 and only grows, so this loop runs until unsetSteerLeft or
        // setSteerRight stops it.
        while( steeringLeftTime > -1 ){
            // The factor grows by about 0.2 per second, and each frame moves the current value
            // that fraction of the way to -1, so turning speeds up the longer the button is held.
            steeringLeftTime += Time.deltaTime / 5;
            mobileCtrl.setSteerValue( Mathf.Lerp(mobileCtrl.getSteerValue(), -1, steeringLeftTime));
            yield return new WaitForEndOfFrame();
        }
    }
    IEnumerator SteerRight(){
        // This loop ends on its own once the factor passes 1, after about five seconds of holding.
        // By then the last lerp has set the value to exactly 1.
        while( steeringRightTime < 1 ){
            steeringRightTime += Time.deltaTime / 5;
            mobileCtrl.setSteerValue( Mathf.Lerp(mobileCtrl.getSteerValue(), 1, steeringRightTime));
            yield return new WaitForEndOfFrame();
        }
    }
    #endregion
    #region GearShift
    public void ShowGearShift(){
        NGUITools.SetActive(gearShift,getGearShift());
        // getGearShift re-reads PlayerPrefs on each call. Reset puts the lever back to forward
        // whenever it is shown.
        if(getGearShift()) gearShift.GetComponent<GearShift>().Reset();
    }
    #endregion
#region ControllerManager
    public void ShowActiveController(){
        controllerTypes  active = getActiveController();

        // Every UI object is disabled first, so only one scheme is visible. The array order is
        // left, right, wheel, tile, which differs from the enum's order of TILE before WHEEL.
        foreach(GameObject ctrl in controllersUI){
            NGUITools.SetActive(ctrl, false);
        }

        switch(active){
            case controllerTypes.LEFT:
                NGUITools.SetActive(controllersUI[0], true);
                break;
            case controllerTypes.RIGHT:
                NGUITools.SetActive(controllersUI[1], true);
                break;
            case controllerTypes.WHEEL:
                NGUITools.SetActive(controllersUI[2], true);
                break;
            case controllerTypes.TILE:
                NGUITools.SetActive(controllersUI[3], true);
                break;
        }
    }

    /// <summary>
    /// Checks the four flags in order, creating any missing key as 0. If several flags are 1, the
    /// last one checked wins, so wheel beats tile, right and left. firstTime is set when any stored
    /// flag is 1. If none is, left is stored and returned.
    /// </summary>
    public static controllerTypes getActiveController(){
        bool firstTime = false;
    
    
        if(!PlayerPrefs.HasKey("controller_left")){
            PlayerPrefs.SetInt("controller_left", 0);
        } else {
            if(PlayerPrefs.GetInt("controller_left") == 1){
                firstTime = true;
                activeController = controllerTypes.LEFT;
            }
        }
        
        if(!PlayerPrefs.HasKey("controller_right")){
            PlayerPrefs.SetInt("controller_right", 0);
        } else {
            if(PlayerPrefs.GetInt("controller_right") == 1){
                firstTime = true;
                activeController = controllerTypes.RIGHT;
            }
        }
        
        if(!PlayerPrefs.HasKey("controller_tile")){
            PlayerPrefs.SetInt("controller_tile", 0);
        } else {
            if(PlayerPrefs.GetInt("controller_tile") == 1){
                firstTime = true;
                activeController = controllerTypes.TILE;
            }
        }
        
        if(!PlayerPrefs.HasKey("controller_wheel")){
            PlayerPrefs.SetInt("controller_wheel", 0);
        } else {
            if(PlayerPrefs.GetInt("controller_wheel") == 1){
                firstTime = true;
                activeController = controllerTypes.WHEEL;
            }
        }

        if(!firstTime){
            PlayerPrefs.SetInt("controller_left", 1);
            activeController = controllerTypes.LEFT;
        }
        
        return activeController;
    }
    
    /// <summary>
    /// All four flags are cleared first, so exactly one is 1 afterwards.
    /// </summary>
    public static void setController(controllerTypes controller){
        PlayerPrefs.SetInt("controller_left", 0);
        PlayerPrefs.SetInt("controller_right", 0);
        PlayerPrefs.SetInt("controller_tile", 0);
        PlayerPrefs.SetInt("controller_wheel", 0);

        Controllers ctrl = Controllers.getInstance();
        // A live Controllers instance has every held input released, so throttle or steering
        // cannot stay latched when the control UI is swapped.
        if(ctrl != null){
            ctrl.unsetThrottle();
            ctrl.unsetSteerLeft();
            ctrl.unsetSteerRight();
            ctrl.unsetHandBrake();
        } 



        switch(controller){
            case controllerTypes.LEFT:
                PlayerPrefs.SetInt("controller_left", 1);
                activeController = controllerTypes.LEFT;
                break;
            case controllerTypes.RIGHT:
                PlayerPrefs.SetInt("controller_right", 1);
                activeController = controllerTypes.RIGHT;

                break;
            case controllerTypes.TILE:
                PlayerPrefs.SetInt("controller_tile", 1);
                activeController = controllerTypes.TILE;

                break;
            case controllerTypes.WHEEL:
                PlayerPrefs.SetInt("controller_wheel", 1);
                activeController = controllerTypes.WHEEL;

                break;
        }


    }
    
#endregion


    #region tilter
    /// <summary>
    /// Keeps x and y and negates the z and w components.
    /// </summary>
    public static Quaternion ConvertRotation(Quaternion q)
    {
        // reverse pitch and roll
        return new Quaternion(q.x, q.y, -q.z, -q.w);
    }
    /// <summary>
    /// Returns a Z-axis correction for the screen orientation: identity for portrait, -90 degrees
    /// for landscape left, +90 for landscape right, 180 for upside down, and identity for anything
    /// else.
    /// </summary>
    public static Quaternion GetRotFix(){
    
    
        if(Screen.orientation == ScreenOrientation.Portrait){
            return Quaternion.identity;
        } 
        
        if( Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeLeft){
            return Quaternion.Euler(0,0,-90);
        }
        
        if( Screen.orientation == ScreenOrientation.LandscapeRight){
            return Quaternion.Euler(0,0,90);
        }
        
        if( Screen.orientation == ScreenOrientation.PortraitUpsideDown){
            return Quaternion.Euler(0,0,180);
        }
        return Quaternion.identity;
    }
    #endregion


}
