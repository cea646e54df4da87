/*
 * Contract for sampling a Bezier curve by time, or by distance and time.
 */
using UnityEngine;

public interface IBezierCurveManager
{
	Vector3 GetPositionAtTime(float time);
	Vector3 GetPositionAtDistance(float distance, float time);
}
