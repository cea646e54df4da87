using UnityEngine;

/// <summary>
/// An object of the level that the truck can push; a level restart puts it back where it stood.
/// </summary>
public class Obstacle : MonoBehaviour {

	private Vector3 startPosition;
	private Quaternion startRotation;

	void Start(){
		startPosition = transform.position;
		startRotation = transform.rotation;
		if(Levels.getInstance() != null){
			Levels.getInstance().addObstalce(this);
		}
	}

	public void restart(){
		transform.position = startPosition;
		transform.rotation = startRotation;
	}
}
