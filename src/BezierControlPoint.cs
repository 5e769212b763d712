using UnityEngine;

/// <summary>
/// A handle or up-vector point of a waypoint; its side is set in the scene.
/// </summary>
public class BezierControlPoint : MonoBehaviour, IBezierControlPoint
{
	public BezierControlPointSide side;

	public BezierControlPointSide Side
	{
		get { return side; }
	}

	public Vector3 CurrentPosition
	{
		get { return transform.position; }
		set { transform.position = value; }
	}
}
