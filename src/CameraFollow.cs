using UnityEngine;

/// <summary>
/// Keeps the camera at its offset behind the truck.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Vector3 offset = new Vector3(0, 8, -12);
	private Transform target;

	public void Init(GameObject truck){
		target = truck.transform;
		LateUpdate();
	}

	void LateUpdate(){
		if(target != null){
			transform.position = target.position + target.rotation * offset;
		}
	}
}
