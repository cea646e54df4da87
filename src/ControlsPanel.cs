/*
 * Steps through four control schemes with PREV and NEXT buttons and slides a panel sideways to the
 * matching page. OnEnable reads the active controller into a shared index and snaps the panel
 * there. Each click wraps the index, moves the panel with a spring or instantly, and then saves
 * the matching controller type.
 */
using UnityEngine;

public class ControlsPanel : MonoBehaviour {
	public enum ButtonType{
		PREV,
		NEXT
	}
	public ButtonType buttonType;
	/// <summary>
	/// Static, so every PREV and NEXT instance steps the same index. It also keeps its old value
	/// when the active controller matches no case in OnEnable.
	/// </summary>
	private static int controllerCounter = 0;
	public GameObject controlPanel;

	private float[] controllsPositions = new float[4];
	public bool isCareousel;
	public bool slidingEnabled = false;

	
	void OnEnable(){
		controllsPositions[0] = 0;
		controllsPositions[1] = -300;
		// Index 2 (TILE) sits at -900 and index 3 (WHEEL) at -600, so the x offsets do not follow
		// index order.
		controllsPositions[3] = -600;
		controllsPositions[2] = -900;

		Controllers.controllerTypes cur = Controllers.getActiveController();
		switch(cur){
		case Controllers.controllerTypes.LEFT:
			controllerCounter = 0;
			break;
		case Controllers.controllerTypes.RIGHT:
			controllerCounter = 1;
			break;
		case Controllers.controllerTypes.TILE:
			controllerCounter = 2;
			break;
		case Controllers.controllerTypes.WHEEL: 
			controllerCounter = 3; 
			break;
		}

		controlPanel.transform.localPosition = new Vector3(controllsPositions[controllerCounter],0,0);
		
	}
	

	private void OnClick(){
		switch(buttonType){
		case ButtonType.PREV:
			// The index wraps: PREV from 0 goes to 3, and NEXT from 3 goes back to 0.
			if(controllerCounter-1 >= 0){
				controllerCounter--;
			}else{
				controllerCounter = controllsPositions.Length-1;
				}
			break;
		case ButtonType.NEXT:
			if( controllerCounter+1 < controllsPositions.Length){
				controllerCounter++;
			}else{
				controllerCounter = 0;
			}
			break;
		}
		
		if(slidingEnabled){
			SpringPanel tween = SpringPanel.Begin(controlPanel,  new Vector3(controllsPositions[controllerCounter],controlPanel.transform.localPosition.y, 0), 10.5f);
		}else{
			controlPanel.transform.localPosition = new Vector3(controllsPositions[controllerCounter],0,0);
		}

		updateController();
		
	}
	
	/// <summary>
	/// Maps the index back to a controller type in the same order OnEnable uses: 0 LEFT, 1 RIGHT, 2
	/// TILE, 3 WHEEL.
	/// </summary>
	private void updateController(){
		switch(controllerCounter){
		case 0:
			Controllers.setController(Controllers.controllerTypes.LEFT);
		break;
		case 1:
			Controllers.setController(Controllers.controllerTypes.RIGHT);
		break;
		case 2:
			Controllers.setController(Controllers.controllerTypes.TILE);
		break;
		case 3:
			Controllers.setController(Controllers.controllerTypes.WHEEL);
		break;
		}
	}
}
