/*
 * Turns touch-button and device-tilt state into driving input for the car controller. UI handlers
 * call the set and unset methods, which latch each value in a field until it is changed again.
 * GetInput then reports those fields as this frame's throttle, brake, steering and gear. The first
 * throttle or brake press also starts the game if it has not started yet.
 */
using UnityEngine;

public class MobileCarController : CarController {

	private float _throttleInput;
	private float _brakeInput;
	private float _steerLeftInput;
	private float _steerRightInput;
	private float _steerValue;
	private float _handbrakeInput;
	private bool _direction = true;

	[System.Serializable]
	public class TouchButton {
		public GUITexture texture;
		public float alphaButtonDown = 0.2f;
		public float alphaButtonReleased = 0.3f;
	}

	public MobileCarController(){}

	public void setThrottle() {
		this._throttleInput = 1f;
	}

	public void unsetThrottle() {
		this._throttleInput = 0f;
	}

	public void setSteerLeft() {
		this._steerLeftInput = 1f;
	}

	public void setSteerLeft(float val) {
		this._steerLeftInput = val;
	}

	public void setSteerValue(float val) {
		this._steerValue = val;
	}

	public float getSteerValue() {
		return this._steerValue;
	}

	public void unsetSteerLeft() {
		this._steerLeftInput = 0f;
	}

	public void setSteerRight() {
		this._steerRightInput = 1f;
	}
	
	public void unsetSteerRight() {
		this._steerRightInput = 0f;
	}

	public void setHandBrake() {
		this._handbrakeInput = 1f;
	}

	public void unsetHandBrake() {
		this._handbrakeInput = 0f;
	}
	
	/// <summary>
	/// Gear 2 is used for forward and gear 0 for reverse, the same numbers GetInput uses, and the
	/// gear only changes when a drivetrain exists.
	/// </summary>
	public void setDirection(bool dir) {
		this._direction = dir;
		if (drivetrain != null) {
			Debug.Log(dir);
			if (dir) {
				drivetrain.gear = 2;
			} else {
				drivetrain.gear = 0;
			}
		}
	}
	
	protected override void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear)
	{
		clutchInput = 0;
		startEngineInput = false;
		steerInput = 0;
		switch (Controllers.activeController) {
		case Controllers.controllerTypes.TILE:
			// Tilt steering reads the device's sideways acceleration, so a reading of 1.4 is
			// clamped to full right at 1.
			steerInput = Mathf.Clamp(Input.acceleration.x, -1, 1);
			break;
		case Controllers.controllerTypes.WHEEL:
			steerInput = _steerValue;
			break;
		default:
			steerInput = _steerValue;
			break;
		}
		throttleInput = _throttleInput;
		// The handbrake button drives the brake channel, while the handbrake output is held at 0.
		brakeInput = _handbrakeInput;
		handbrakeInput = 0;

		// When gear shifting is enabled, reverse forces gear 0 and forward keeps the current gear.
		if (Controllers.getGearShift()) {
			if (_direction) {
				targetGear = drivetrain.gear;
			} else {
				targetGear = 0; //reverse
			}
		} else {
			targetGear = drivetrain.gear;
		}
		if (throttleInput != 0 || brakeInput != 0 || handbrakeInput != 0) { //on (1 tap) press to start game.
			if (!GameController.getInstance().gameStarted) {
				targetGear = 2; //this is set to 2 instead to bypass changing gears, which can be hard for new players.
				GameController.getInstance().changeStatus(GameController.status.RUNNING); //start game
			}
		}
	}
}
