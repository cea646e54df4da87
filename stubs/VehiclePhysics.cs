// Stand-in for the vehicle-physics package (CarController, Drivetrain): no physics. The car
// controller asks its subclass for input every frame while enabled, applies the target gear to the
// drivetrain and keeps the last inputs so the start can print them.
using UnityEngine;

public class Drivetrain : MonoBehaviour
{
	public int gear = 2;
	public bool autoReverse = true;
}

public abstract class CarController : MonoBehaviour
{
	public Drivetrain drivetrain;
	public float throttle, brake, steering, handbrake, clutch;
	public bool startEngine;

	protected abstract void GetInput(out float throttleInput, out float brakeInput, out float steerInput, out float handbrakeInput, out float clutchInput, out bool startEngineInput, out int targetGear);

	void Update() {
		if (drivetrain == null) drivetrain = GetComponent<Drivetrain>();
		int targetGear;
		GetInput(out throttle, out brake, out steering, out handbrake, out clutch, out startEngine, out targetGear);
		if (drivetrain != null) drivetrain.gear = targetGear;
	}

	public override string ToString() {
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "throttle {0:F2} brake {1:F2} steer {2:F2} gear {3}", throttle, brake, steering, drivetrain == null ? 0 : drivetrain.gear);
	}
}
