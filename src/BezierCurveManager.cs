using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A looping cubic Bezier path through its child waypoints and their handles; each segment takes
/// SegmentTime of curve time.
/// </summary>
public class BezierCurveManager : MonoBehaviour, IBezierCurveManager
{
	public bool DrawControlPoints = true;
	public float SegmentTime = 1;

	private List<BezierWaypoint> Waypoints()
	{
		List<BezierWaypoint> waypoints = new List<BezierWaypoint>();
		foreach (Transform child in transform)
		{
			BezierWaypoint waypoint = child.GetComponent<BezierWaypoint>();
			if (waypoint != null)
			{
				waypoints.Add(waypoint);
			}
		}
		return waypoints;
	}

	public Vector3 GetPositionAtTime(float time)
	{
		List<BezierWaypoint> waypoints = Waypoints();
		if (waypoints.Count == 0)
		{
			return transform.position;
		}
		float u = time / SegmentTime;
		int segment = Mathf.FloorToInt(u);
		float t = u - segment;
		segment = ((segment % waypoints.Count) + waypoints.Count) % waypoints.Count;
		BezierWaypoint a = waypoints[segment];
		BezierWaypoint b = waypoints[(segment + 1) % waypoints.Count];
		Vector3 p0 = a.CurrentPosition, p1 = a.GetHandle(BezierControlPointSide.Out);
		Vector3 p2 = b.GetHandle(BezierControlPointSide.In), p3 = b.CurrentPosition;
		float s = 1 - t;
		return p0 * (s * s * s) + p1 * (3 * s * s * t) + p2 * (3 * s * t * t) + p3 * (t * t * t);
	}

	/// <summary>
	/// The point the given distance further along the path than the point at the given time.
	/// </summary>
	public Vector3 GetPositionAtDistance(float distance, float time)
	{
		float step = SegmentTime / 100;
		Vector3 last = GetPositionAtTime(time);
		float travelled = 0;
		int steps = 100 * Mathf.Clamp(Waypoints().Count, 1, 1000);
		for (int i = 1; i <= steps && travelled < distance; i++)
		{
			Vector3 next = GetPositionAtTime(time + i * step);
			travelled += Vector3.Distance(last, next);
			last = next;
		}
		return last;
	}
}
