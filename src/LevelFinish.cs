/*
 * Detects when the vehicle is held parked inside the finish area and declares the level won.
 * Colliders tagged "Check" raise or lower a count of points inside. When that count equals
 * parkingDifficulty, the parking icon shows and a three-second coroutine starts; any exit cancels
 * it. The delayed check also needs enough level checkpoints and at least one mid checkpoint
 * passed, both counted from the static events. A reset hides the finish when the scene holds mid
 * checkpoints, and each mid checkpoint event shows it again.
 */
using UnityEngine;
using System.Collections;

public class LevelFinish : MonoBehaviour {	
	
	public delegate void ParkingCompletedEvent();
	public static event ParkingCompletedEvent OnParkingCompleted;
	
	public GameObject container;
	public GameObject[] renderers;
	/// <summary>
	/// Number of "Check" points that must be inside at the same time for parking to count.
	/// </summary>
	public int parkingDifficulty = 6;
	private int vehiclePointsCounter = 0;
	private int levelCheckpointsCounter = 0;
	private int midCheckpointsCounter = 0;
	
	float alpha = 0.2f;
	float color = 0.5f;
	float size = 0.65f;
	bool forward = true;
	bool forward2 = true;
	
	
	// Update is called once per frame
	void Update () {
		if (forward) {
			alpha += (Time.deltaTime/2);
			if(alpha > 0.7f) {
				alpha = 0.7f;
				forward = false;
			}
		} else {
			alpha -= (Time.deltaTime);
			if(alpha < 0.4f) {
				alpha = 0.4f;
				forward = true;
			}
		}
		
		foreach(GameObject obj in renderers){
			obj.renderer.material.SetColor("_TintColor", new Color(0.3f, 0.2f, 0f, alpha));
		}		

	}
	
	void Start () {
		LevelReset();
	}
	
	private void OnEnable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter += LevelCheckpointTriggerEnter;
		MidCheckpoint.OnMidCheckpointTriggerEnter += MidCheckpointTriggerEnter;
		GameController.OnResetLevel += LevelReset;
	}
		
	private void OnDisable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter -= LevelCheckpointTriggerEnter;
		MidCheckpoint.OnMidCheckpointTriggerEnter -= MidCheckpointTriggerEnter;
		GameController.OnResetLevel -= LevelReset;
	}
	
	private void LevelCheckpointTriggerEnter(GameObject levelCheckpoint){
		levelCheckpointsCounter++;
	}
	
	private void MidCheckpointTriggerEnter(){
		midCheckpointsCounter++;
		showCheckpoint();
	}

	private void LevelReset(){
		levelCheckpointsCounter = 0;
		midCheckpointsCounter = 0;
		// The finish is hidden only when the scene holds mid checkpoints; otherwise it stays as it
		// is.
		MidCheckpoint[] midCheckpoints = FindObjectsOfType(typeof(MidCheckpoint)) as MidCheckpoint[];
		if(midCheckpoints.Length > 0){
			hideCheckpoint();	
		}
	}
	
	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Check"){
			vehiclePointsCounter++;
			Debug.Log(parkingDifficulty);
			
			// Fires only on the exact count; an exit stops the delay, so a re-entry starts it anew.
			if(parkingDifficulty == vehiclePointsCounter){
				Debug.Log("StartCoroutine");
				GameIcons.getInstance().showParkingIcon();
				StartCoroutine(ParkingDelay(3));
			}
		}
	
	}

	void OnTriggerExit(Collider col) {
		if(col.gameObject.tag == "Check"){
			// Any point leaving cancels the parking icon and the delayed check.
			GameIcons.getInstance().hide();	
			StopAllCoroutines();
			vehiclePointsCounter--;
		}
	}

	IEnumerator ParkingDelay(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Debug.Log("vehiclePointsCounter"+vehiclePointsCounter);
		// Checked again after the wait, because an extra entry raises the count past
		// parkingDifficulty without stopping the coroutine.
		if(parkingDifficulty == vehiclePointsCounter){
			Debug.Log("levelCheckpoints"+GameController.checkpointsCounter);
			Debug.Log("levelCheckpointsCounter"+levelCheckpointsCounter);
			MidCheckpoint[] midCheckpoints = FindObjectsOfType(typeof(MidCheckpoint)) as MidCheckpoint[];
			Debug.Log("midCheckpoints"+midCheckpoints.Length);
			// Example: with GameController.checkpointsCounter at 4 and three level checkpoints
			// passed, 3 + 1 >= 4 holds. Together with one mid checkpoint passed, that wins the
			// level.
			if(levelCheckpointsCounter+1 >= GameController.checkpointsCounter && midCheckpointsCounter >= 1){
				Debug.Log("inside");
				if(OnParkingCompleted != null){
					OnParkingCompleted();
				}
				GameController.getInstance().changeStatus(GameController.status.WON);
			}
		}
	}
	
	private void showCheckpoint(){
		NGUITools.SetActive(container, true);
		collider.enabled = true;
	}
	
	private void hideCheckpoint(){
		NGUITools.SetActive(container, false);
		collider.enabled = false;
	}
		
}
