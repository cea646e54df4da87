/*
 * Contract for a movable Bezier control point that reports its side.
 */
using UnityEngine;

public interface IBezierControlPoint
{
	BezierControlPointSide Side { get; }
	Vector3 CurrentPosition { get; set; }
}
