using UnityEngine;

/// <summary>
/// The checkpoint halfway: the first contact after a reset shows the midpoint icon and raises the
/// event that the checkpoints and the finish count.
/// </summary>
public class MidCheckpoint : MonoBehaviour {

	public delegate void MidCheckpointTriggerEnter();
	public static event MidCheckpointTriggerEnter OnMidCheckpointTriggerEnter;

	private bool passed = false;

	private void OnEnable(){
		GameController.OnResetLevel += ResetCheckpoint;
	}
	private void OnDisable(){
		GameController.OnResetLevel -= ResetCheckpoint;
	}

	private void ResetCheckpoint(){
		passed = false;
	}

	void OnTriggerEnter(Collider col){
		if(!passed){
			passed = true;
			GameIcons.getInstance().showMidpointIcon();
			if(OnMidCheckpointTriggerEnter != null){
				OnMidCheckpointTriggerEnter();
			}
		}
	}
}
