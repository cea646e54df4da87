/*
 * Places this object each frame at the curve's position for game time plus TimeAhead, using the
 * manager found in Awake.
 */
using UnityEngine;

public class Sphere : MonoBehaviour {
	private IBezierCurveManager bezierCurveManager;
	public float TimeAhead;

	void Awake () 
	{
		this.bezierCurveManager = GameObject.Find("BezierCurve").GetComponent(typeof(IBezierCurveManager)) as IBezierCurveManager;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float time = Time.time;
		this.transform.position = this.bezierCurveManager.GetPositionAtTime(time + this.TimeAhead);
	}
}
