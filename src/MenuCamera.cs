using UnityEngine;

/// <summary>
/// Turns the menu camera slowly around the showroom truck while the start screen shows.
/// </summary>
public class MenuCamera : MonoBehaviour {

	public Transform target;
	public float speed = 10;
	public float distance = 10;
	public float height = 3;

	private bool isTurning = true;
	private float angle = 0;

	private static MenuCamera _instance = null;

	/// <summary>
	/// The object named "MenuCamera" is looked up on each call until it is found, then cached;
	/// before that this returns null.
	/// </summary>
	public static MenuCamera getInstance(){
		if(_instance == null && GameObject.Find ("MenuCamera") != null ){
			_instance = GameObject.Find ("MenuCamera").GetComponent<MenuCamera> ();
		}
		return MenuCamera._instance;
	}

	public void StartCamera(){
		isTurning = true;
	}

	public void StopCamera(){
		isTurning = false;
	}

	void Update(){
		if(isTurning){
			angle += speed * Time.deltaTime;
			// The offset (0, height, -distance) is turned by angle about y: at 90 degrees and
			// distance 10 the camera sits at target + (-10, height, 0). Its yaw matches, so it
			// looks horizontally toward the target.
			transform.position = target.position + Quaternion.Euler(0, angle, 0) * new Vector3(0, height, -distance);
			transform.rotation = Quaternion.Euler(0, angle, 0);
		}
	}
}
