/*
 * Moves this object along the curve manager on the object named BezierCurve, sampling it at Speed
 * times game time plus TimeAhead.
 */
using UnityEngine;

public class FastSphere : MonoBehaviour {
	private IBezierCurveManager bezierCurveManager;
	public float Speed = 5;
	public float TimeAhead;

	void Awake () 
	{
		this.bezierCurveManager = GameObject.Find("BezierCurve").GetComponent(typeof(IBezierCurveManager)) as IBezierCurveManager;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Game time is scaled before TimeAhead is added; e.g. Speed 5 at 2 s gives curve time 10.
		float time = Time.time * Speed;
		this.transform.position = this.bezierCurveManager.GetPositionAtTime(time + this.TimeAhead);
	}
}
