/*
 * Shows and hides numbered checkpoints in a sliding window, and reports when the next one in order
 * is entered. Each instance keeps its own count of checkpoints passed. Both its own static event
 * and the mid-checkpoint event raise that count, so every instance moves forward together,
 * including the one just entered. A level reset sets the count back to zero and works out
 * visibility again, while Update pulses the tint alpha.
 */
using UnityEngine;

public class LevelCheckpoint : MonoBehaviour {
	
	public delegate void LevelCheckpointTriggerEnter (GameObject levelCheckpoint);
	public static event LevelCheckpointTriggerEnter OnLevelCheckpointTriggerEnter;	

	public static string checkpointResourcesPatch = "LevelCheckpointPref";
	private int checkPointCounter = 0;
	public int visibleCheckpoints = 2;
	/// <summary>
	/// 1-based place of this checkpoint in the level order. It shows while it lies within the next
	/// visibleCheckpoints positions after the count passed.
	/// </summary>
	public int checkpointPostion = 1;

	float alpha = 0.2f;
	float color = 0.5f;
	float size = 0.65f;
	bool forward = true;
	bool forward2 = true;
	
	private static void levelCheckpointTriggerEnter(GameObject levelCheckpoint){
		if(OnLevelCheckpointTriggerEnter!=null){
			OnLevelCheckpointTriggerEnter(levelCheckpoint);
		}
	}
	
	// Use this for initialization
	void Start () {
		ResetCheckpoint();
	}
	
	// Update is called once per frame
	void Update () {
		// Alpha rises at half a unit per second up to 0.7, then falls at one unit per second down
		// to 0.4. From the starting 0.2 the first rise takes 1 s; later cycles take 0.6 s up and
		// 0.3 s down.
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
		renderer.material.SetColor("_TintColor", new Color(0.3f, 0.2f, 0f, alpha));
	}
	
	private void OnEnable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter += LevelCheckpointTrigger;
		MidCheckpoint.OnMidCheckpointTriggerEnter += MidCheckpointTriggerEnter;
		GameController.OnResetLevel += ResetCheckpoint;
	}
	private void OnDisable(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter -= LevelCheckpointTrigger;
		MidCheckpoint.OnMidCheckpointTriggerEnter -= MidCheckpointTriggerEnter;
		GameController.OnResetLevel -= ResetCheckpoint;
	}
	
	private void LevelCheckpointTrigger(GameObject levelCheckpoint){
		checkPointCounter++;
		// Example with visibleCheckpoints 2 and position 3: at count 1 the test is 3 > 1 and 3 <=
		// 3, so it shows. At count 3, 3 > 3 fails and it hides.
		if(checkpointPostion > checkPointCounter && checkpointPostion <= (checkPointCounter+visibleCheckpoints))  {
			showCheckpoint();
		} else {
			hideCheckpoint();	
		}
	}
	
	private void MidCheckpointTriggerEnter(){
		checkPointCounter++;
		if(checkpointPostion > checkPointCounter &&  checkpointPostion <= (checkPointCounter+visibleCheckpoints))  {
			showCheckpoint();
		} else {
			hideCheckpoint();	
		}
		
	}
	
	private void ResetCheckpoint(){
		checkPointCounter = 0;
		// With the count at zero, positions 1 to visibleCheckpoints start visible and the rest
		// start hidden.
		if(checkpointPostion <= visibleCheckpoints){
			showCheckpoint();
		} else {
			hideCheckpoint();
		}
	}
	
	void OnTriggerEnter(Collider col){	
		// Any collider counts here. The event fires only for the checkpoint that is next in order,
		// count plus one.
		if(checkPointCounter+1 == checkpointPostion){
			levelCheckpointTriggerEnter(this.gameObject);
		}
	}

	void OnTriggerExit(Collider col) {
	}

	private void showCheckpoint(){
		renderer.enabled = true;
		collider.enabled = true;
	}
	
	private void hideCheckpoint(){
		renderer.enabled = false;
		collider.enabled = false;
	}
	
	
	void OnDestroy(){
		LevelCheckpoint.OnLevelCheckpointTriggerEnter -= LevelCheckpointTrigger;
		GameController.OnResetLevel -= ResetCheckpoint;
	} 
	
		
	public static GameObject LoadCheckpoint(){
		// Resources.Load returns null when no resource has that name, so callers can get null.
		return Resources.Load(checkpointResourcesPatch, typeof(GameObject)) as GameObject;
	}
}
