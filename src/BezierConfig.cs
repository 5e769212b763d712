/*
 * Declares the contracts for a Bezier curve built from waypoints, each with left, right and up
 * control points tagged by BezierControlPointSide, plus the enums for camera move and look modes.
 * Only declarations, no behaviour.
 */
using UnityEngine;

public interface IBezierCurveManager
{
	Vector3 GetPositionAtTime(float time);
	Vector3 GetPositionAtDistance(float distance, float time);
}

public interface IBezierControlPoint
{
	BezierControlPointSide Side { get; }

	Vector3 CurrentPosition { get; set; }
}

public interface IBezierWaypoint
{
	IBezierControlPoint LeftPoint { get; }

	IBezierControlPoint RightPoint { get; }

	IBezierControlPoint UpVector { get; }

	Vector3 CurrentPosition { get; }
}

public enum CameraMoveMode
{
	FollowCurve,
	OffsetFromTargetInCameraSpace,
	OffsetFromTargetInObjectSpace,
	Move,
	MoveLocal
}

public enum CameraLookMode
{
	FollowCurveDirection,
	LookAtCurve,
	RotateLocal,
	RotateWorld,
	LookAtTarget,
	SameAsTarget
}

public enum BezierControlPointSide
{
	None,
	Left,
	Right,
	Up
}
