/*
 * Each frame moves this object a fifth of the way toward the point the curve manager returns for
 * DistanceAhead and game time plus TimeAhead.
 */
using UnityEngine;

public class SphereDistance : MonoBehaviour {
	
	private IBezierCurveManager bezierCurveManager;
	public float TimeAhead;
	public float DistanceAhead;

	void Awake () 
	{
		this.bezierCurveManager = GameObject.Find("BezierCurve").GetComponent(typeof(IBezierCurveManager)) as IBezierCurveManager;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float time = Time.time;
		// The 0.2 factor applies per frame, so the smoothing rate depends on frame rate; e.g. a
		// 10-unit gap shrinks to 8.
		this.transform.position = Vector3.Lerp(this.transform.position, this.bezierCurveManager.GetPositionAtDistance(this.DistanceAhead, time + this.TimeAhead), 0.2f);

	}
}
