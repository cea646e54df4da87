/*
 * An editor handle on one side of a Bezier waypoint. Its position reads and writes the transform,
 * its gizmo icon appears when the grandparent's curve manager enables DrawControlPoints, and while
 * selected it passes its offset to the parent waypoint.
 */
using UnityEngine;

public class BezierControlPoint : MonoBehaviour, IBezierControlPoint
{
	
	public BezierControlPointSide side;

	public BezierControlPointSide Side
	{
		get { return this.side; }
	}
	
	public Vector3 CurrentPosition
	{
		get { return transform.position; }
		set { transform.position = value; }
	}
	
	void OnDrawGizmos()
	{
		if (transform.parent.parent != null)
		{
			BezierCurveManager bezierCurveManager = transform.parent.parent.GetComponent(typeof(BezierCurveManager)) as BezierCurveManager;
	
			if (bezierCurveManager.DrawControlPoints)
			{
				Gizmos.DrawIcon (transform.position, "/Bezier/BezierControlPoint.png");
			}
		}
	}
		
	void OnDrawGizmosSelected()
	{
		if (transform.parent != null)
		{
			Component bw = transform.parent.GetComponent(typeof(BezierWaypoint));
			if (bw != null)
			{
				if (bw is BezierWaypoint)
				{
					BezierWaypoint bezierWaypoint = bw as BezierWaypoint; 
					// Points from this handle to the waypoint; e.g. waypoint (0,0,0) and handle
					// (1,0,0) give v (-1,0,0).
					Vector3 v = bezierWaypoint.CurrentPosition - this.transform.position;
					bezierWaypoint.SetPositionOfOther (this, v);
				}
			}
		}
	}
}
