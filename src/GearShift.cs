/*
 * Drives an on-screen forward/reverse lever. While it is enabled, the truck's Drivetrain has
 * autoReverse turned off and direction is set through MobileCarController. Each accepted press
 * flips the direction and animates the handle between y 23 (forward) and -23 (reverse) over about
 * 0.2 s. Disabling turns autoReverse back on and sets forward.
 */
using UnityEngine;

public class GearShift : MonoBehaviour {
    public GameObject handle;
    private bool isForward = true;
    private bool isAnimating = false;
    private float animationTime = 0;
    private Drivetrain truckScript;
    private MobileCarController ctrl; 

	void Start () {
	
	}

    void OnEnable(){
        // The handle starts at the forward position, matching setDirection(true) below.
        handle.transform.localPosition = new Vector3(handle.transform.localPosition.x,23, handle.transform.localPosition.z);
        truckScript = GameController.getInstance().truck.GetComponent<Drivetrain>();
        ctrl = GameController.getInstance().truck.GetComponent<MobileCarController>();

        truckScript.autoReverse = false;
        ctrl.setDirection(true);
    }

    void OnDisable(){
        truckScript.autoReverse = true;
        ctrl.setDirection(true);
    }

	void Update () {
        if(isAnimating){
            animationTime += Time.deltaTime;
            if(isForward){
                // The lerp factor is animationTime * 5, so the handle reaches its end after 0.2 s
                // and is at y 0 after 0.1 s. The direction is set again on each animating frame.
                handle.transform.localPosition = new Vector3(handle.transform.localPosition.x,Mathf.Lerp(-23, 23, animationTime*5), handle.transform.localPosition.z);
                ctrl.setDirection(true);
            }else{
                handle.transform.localPosition = new Vector3(handle.transform.localPosition.x,Mathf.Lerp(23, -23, animationTime*5), handle.transform.localPosition.z);
                ctrl.setDirection(false);
            }

            if(animationTime > 0.2f){
                isAnimating = false;
                animationTime = 0;

            }
        }
	}

    /// <summary>
    /// Forces forward without animation. ShowGearShift calls it whenever the lever is shown.
    /// </summary>
    public void Reset(){
        isForward = true;
        isAnimating = false;
        ctrl.setDirection(true);
        handle.transform.localPosition = new Vector3(handle.transform.localPosition.x,23, handle.transform.localPosition.z);
    }

	void OnPress(bool isPressed) {
		// Presses arriving during the animation are ignored, so the direction cannot flip
		// mid-move.
		if(isPressed && !isAnimating){
            isForward = !isForward;
            isAnimating = true;
        }
	}
}
