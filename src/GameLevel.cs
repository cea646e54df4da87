using UnityEngine;

/// <summary>
/// Root of a level prefab: knows where the truck starts and counts the level's checkpoints into
/// GameController.checkpointsCounter when it is placed.
/// </summary>
public class GameLevel : MonoBehaviour {

	public Transform vehiclePosition;

	void Awake(){
		GameController.checkpointsCounter += gameObject.GetComponentsInChildren<LevelCheckpoint>(true).Length;
	}

	public Transform GetVehiclePosition(){
		return vehiclePosition;
	}
}
