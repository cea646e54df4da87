using UnityEngine;

/// <summary>
/// The truck: switches its CarController on and off and ends a running game on a collision.
/// </summary>
public class Vehicle : MonoBehaviour {

	/// <summary>
	/// Back to standstill in forward gear, with the controls taking input again.
	/// </summary>
	public void restart(){
		MobileCarController ctrl = gameObject.GetComponent<MobileCarController>();
		ctrl.unsetThrottle();
		ctrl.unsetHandBrake();
		ctrl.setSteerValue(0);
		ctrl.setDirection(true);
		activate();
	}

	public void activate(){
		gameObject.GetComponent<CarController>().enabled = true;
	}

	public void disable(){
		gameObject.GetComponent<CarController>().enabled = false;
	}

	void OnCollisionEnter(Collision col){
		if(GameController.getInstance().getStatus() == GameController.status.RUNNING){
			GameController.getInstance().changeStatus(GameController.status.LOST_COLLISION);
		}
	}
}
