/// <summary>
/// Which handle of its waypoint a control point is: In leads into the waypoint, Out leads away.
/// </summary>
public enum BezierControlPointSide
{
	In,
	Out
}
