using UnityEngine;

/// <summary>
/// A point the curve passes through; its children are its two handles.
/// </summary>
public class BezierWaypoint : MonoBehaviour
{
	public Vector3 CurrentPosition
	{
		get { return transform.position; }
		set { transform.position = value; }
	}

	/// <summary>
	/// The handle on the given side, or the waypoint itself when it has none.
	/// </summary>
	public Vector3 GetHandle(BezierControlPointSide side)
	{
		foreach (IBezierControlPoint point in gameObject.GetComponentsInChildren<IBezierControlPoint>(true))
		{
			if (point.Side == side)
			{
				return point.CurrentPosition;
			}
		}
		return CurrentPosition;
	}

	/// <summary>
	/// Keeps the handle opposite the given one mirrored: it goes to the waypoint plus offset.
	/// </summary>
	public void SetPositionOfOther(IBezierControlPoint point, Vector3 offset)
	{
		foreach (IBezierControlPoint other in gameObject.GetComponentsInChildren<IBezierControlPoint>(true))
		{
			if (other != point && other.Side != point.Side)
			{
				other.CurrentPosition = CurrentPosition + offset;
			}
		}
	}
}
