/*
 * Gives a curve waypoint its world position and finds its left-handle, right-handle and up control
 * points by side, which BezierCurveManager reads when it bakes the curve.
 */
using UnityEngine;

/// <summary>
/// A point the curve passes through; its control points are its children.
/// </summary>
public class BezierWaypoint : MonoBehaviour, IBezierWaypoint
{
	public IBezierControlPoint LeftPoint
	{
		get { return GetPoint(BezierControlPointSide.Left); }
	}

	public IBezierControlPoint RightPoint
	{
		get { return GetPoint(BezierControlPointSide.Right); }
	}

	public IBezierControlPoint UpVector
	{
		get { return GetPoint(BezierControlPointSide.Up); }
	}

	public Vector3 CurrentPosition
	{
		get { return transform.position; }
	}

	/// <summary>
	/// Searches anew on every call; the first control point found with that side wins, and none
	/// gives null.
	/// </summary>
	IBezierControlPoint GetPoint(BezierControlPointSide side)
	{
		foreach (var point in GetComponentsInChildren<BezierControlPoint>())
		{
			if (point.Side == side)
			{
				return point;
			}
		}
		return null;
	}
}
