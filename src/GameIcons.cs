/*
 * Shows mission hints by picking a random IconRecord for the current truck type and handing its
 * icon and text to the ClockFill timer and the top label. showOnStart runs at level start.
 * showMidpointIcon and showParkingIcon each show nothing while isVisible is set, and only hide
 * clears that flag, which also runs on every OnResetLevel.
 */
using UnityEngine;

[System.Serializable]
public class IconRecord{
    public GameObject icon;
    public string text;
}



public class GameIcons : MonoBehaviour {

    #region PublicVariables

    public ClockFill timer;
    public UILabel topLabel;
    // Mission Icons
    public IconRecord[] ambulanceMission;
    public IconRecord[] ambulanceMidpoint;
    
    // Mission Icons
    public IconRecord[] firecarMission;
    public IconRecord[] firecarMidpoint;

    // Mission Icons
    public IconRecord[] policeMission;
    public IconRecord[] policeMidpoint;
    
    // Parking Icon
    public IconRecord parking;

    #endregion

    #region PrivateVariables
    private static GameIcons _instance = null;

    /// <summary>
    /// Set by the midpoint and parking methods. showOnStart leaves it unchanged, so a midpoint or
    /// parking icon can follow the start hint.
    /// </summary>
    bool isVisible = false;

    #endregion

    public static GameIcons getInstance() {
        
        if(_instance == null && GameObject.Find ("GameIcons") != null ){
            _instance = GameObject.Find ("GameIcons").GetComponent<GameIcons> ();
        } 


        return GameIcons._instance;
    }

	void OnEnable() {
		// Removal with a new delegate in OnDisable still works, because delegates compare equal by
		// target and method.
		GameController.OnResetLevel += new GameController.ResetLevel (OnRestartLevel);
	}
	
	void OnDisable() {
		GameController.OnResetLevel -= new GameController.ResetLevel (OnRestartLevel);
	}
	
	void OnRestartLevel() {
		hide();
	}

    public void showOnStart(){
        IconRecord[] icons = null;
        
        // TRUCK_1 maps to ambulance icons, TRUCK_2 to fire car icons and TRUCK_3 to police icons.
        switch(ScreenController.getInstance().currentTruck.truck){
        
        case Trucks.TruckTypes.TRUCK_1:
            icons = ambulanceMission;
            break;
        case Trucks.TruckTypes.TRUCK_2:
            icons = firecarMission;
            break;
        case Trucks.TruckTypes.TRUCK_3:
            icons = policeMission;
            break;
        }
        if(icons.Length > 0){
            // The integer Random.Range excludes its maximum, so the index falls between 0 and
            // Length - 1.
            int rnd = Random.Range(0, icons.Length);
            topLabel.text = icons[rnd].text;
            timer.showTimer(icons[rnd].icon, false);
        }
    }

	public void showMidpointIcon () {
        if(!isVisible){
            isVisible = true;
            IconRecord[] icons = null;
            
            switch(ScreenController.getInstance().currentTruck.truck){
            
            case Trucks.TruckTypes.TRUCK_1:
                icons = ambulanceMidpoint;
                break;
                case Trucks.TruckTypes.TRUCK_2:
                icons = firecarMidpoint;
                break;
                case Trucks.TruckTypes.TRUCK_3:
                icons = policeMidpoint;
                break;
            }
            if(icons.Length > 0){
                int rnd = Random.Range(0, icons.Length);
                // The midpoint icon is activated here before the timer shows it, which showOnStart
                // does not do.
                NGUITools.SetActive(icons[rnd].icon, true);
                topLabel.text = icons[rnd].text;
                timer.showTimer(icons[rnd].icon, true);
            }
        }

	}

	public void showParkingIcon () {
        if(!isVisible){
            isVisible = true;
            
            if(parking != null){
            
                    NGUITools.SetActive(parking.icon, true);
                    topLabel.text = "parking";
                    timer.showTimer(parking.icon, true);
            }
        }
	}

	public void hide () {
        isVisible = false;
		timer.hideTimer ();
	}

}
