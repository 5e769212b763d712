using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One baked sample of the curve: side is to the right of direction, up square to both.
/// </summary>
public class CurveInfo
{
	public Vector3 position;
	public Vector3 direction;
	public Vector3 up;
	public Vector3 side;
}

/// <summary>
/// Cubic segments joined end to end, with a table of the length along them. Time 0 is the first
/// waypoint and 1 the last; each segment takes an equal share of it.
/// </summary>
public class Bezier
{
	const int stepsPerSegment = 256;

	// The first waypoint, then for each segment its two handles and its end waypoint.
	Vector3[] points;
	// The up vector at each waypoint.
	Vector3[] ups;
	float[] lengths;

	public float MaxDistance;

	public Bezier(Vector3[] points, Vector3[] ups)
	{
		this.points = points;
		this.ups = ups;
		lengths = new float[ups.Length * stepsPerSegment - stepsPerSegment + 1];
		for (int i = 1; i < lengths.Length; i++)
		{
			lengths[i] = lengths[i - 1] + Vector3.Distance(GetPointAtTime(TimeOfStep(i - 1)), GetPointAtTime(TimeOfStep(i)));
		}
		MaxDistance = lengths[lengths.Length - 1];
	}

	float TimeOfStep(float step)
	{
		return step / (lengths.Length - 1);
	}

	/// <summary>
	/// Splits time over count equal parts into the part it falls in and how far into it.
	/// </summary>
	static void Locate(float time, int count, out int part, out float u)
	{
		float s = Mathf.Clamp01(time) * count;
		part = Mathf.FloorToInt(s) < count ? Mathf.FloorToInt(s) : count - 1;
		u = s - part;
	}

	public Vector3 GetPointAtTime(float time)
	{
		int i;
		float u;
		Locate(time, ups.Length - 1, out i, out u);
		float v = 1 - u;
		return points[3 * i] * (v * v * v) + points[3 * i + 1] * (3 * v * v * u) + points[3 * i + 2] * (3 * v * u * u) + points[3 * i + 3] * (u * u * u);
	}

	public Vector3 GetDirectionAtTime(float time)
	{
		int i;
		float u;
		Locate(time, ups.Length - 1, out i, out u);
		float v = 1 - u;
		return ((points[3 * i + 1] - points[3 * i]) * (v * v) + (points[3 * i + 2] - points[3 * i + 1]) * (2 * u * v) + (points[3 * i + 3] - points[3 * i + 2]) * (u * u)).normalized;
	}

	/// <summary>
	/// The waypoints' up vectors blended along the segment; not yet square to the direction.
	/// </summary>
	public Vector3 GetUpAtTime(float time)
	{
		int i;
		float u;
		Locate(time, ups.Length - 1, out i, out u);
		return (ups[i] * (1 - u) + ups[i + 1] * u).normalized;
	}

	public float GetDistanceAtTime(float time)
	{
		int i;
		float u;
		Locate(time, lengths.Length - 1, out i, out u);
		return lengths[i] + (lengths[i + 1] - lengths[i]) * u;
	}

	public float GetTimeAtDistance(float distance)
	{
		if (distance <= 0)
			return 0;
		if (distance >= MaxDistance)
			return 1;

		int low = 0, high = lengths.Length - 1;
		while (high - low > 1)
		{
			int middle = (low + high) / 2;
			if (lengths[middle] < distance)
				low = middle;
			else
				high = middle;
		}
		return TimeOfStep(low + (distance - lengths[low]) / (lengths[high] - lengths[low]));
	}
}

/// <summary>
/// The curve through this object's BezierWaypoint children, in order, baked once before first use
/// into samples one unit apart along it.
/// </summary>
public class BezierCurveManager : MonoBehaviour, IBezierCurveManager
{
	Bezier bezier;
	CurveInfo[] baked;

	public Bezier GetBezier()
	{
		Bake();
		return bezier;
	}

	void Bake()
	{
		if (bezier != null)
			return;

		var waypoints = GetComponentsInChildren<BezierWaypoint>();
		var points = new List<Vector3>();
		var ups = new Vector3[waypoints.Length];
		for (int i = 0; i < waypoints.Length; i++)
		{
			if (i > 0)
				points.Add(waypoints[i].LeftPoint.CurrentPosition);
			points.Add(waypoints[i].CurrentPosition);
			if (i < waypoints.Length - 1)
				points.Add(waypoints[i].RightPoint.CurrentPosition);
			ups[i] = (waypoints[i].UpVector.CurrentPosition - waypoints[i].CurrentPosition).normalized;
		}
		bezier = new Bezier(points.ToArray(), ups);

		baked = new CurveInfo[Mathf.FloorToInt(bezier.MaxDistance) + 1];
		for (int i = 0; i < baked.Length; i++)
		{
			float time = bezier.GetTimeAtDistance(i);
			var info = new CurveInfo();
			info.position = bezier.GetPointAtTime(time);
			info.direction = bezier.GetDirectionAtTime(time);
			info.side = Vector3.Cross(bezier.GetUpAtTime(time), info.direction).normalized;
			info.up = Vector3.Cross(info.direction, info.side);
			baked[i] = info;
		}
	}

	/// <summary>
	/// The sample nearest that distance; below 0 or past the end, the end's sample.
	/// </summary>
	public CurveInfo GetBakedInfoAtDistance(float distance)
	{
		Bake();
		int last = baked.Length - 1;
		return baked[Mathf.FloorToInt(Mathf.Clamp01(distance / last) * last + 0.5f)];
	}

	/// <summary>
	/// Blends the two samples around that distance.
	/// </summary>
	public CurveInfo GetBakedInfoAtDistanceInterpolated(float distance)
	{
		Bake();
		int i = Mathf.FloorToInt(distance);
		if (i < 0 || i >= baked.Length - 1)
			return GetBakedInfoAtDistance(distance);

		CurveInfo a = baked[i], b = baked[i + 1];
		float f = distance - i;
		var info = new CurveInfo();
		info.position = a.position + (b.position - a.position) * f;
		info.direction = (a.direction + (b.direction - a.direction) * f).normalized;
		info.up = (a.up + (b.up - a.up) * f).normalized;
		info.side = (a.side + (b.side - a.side) * f).normalized;
		return info;
	}

	public Vector3 GetPositionAtTime(float time)
	{
		return GetBezier().GetPointAtTime(time);
	}

	/// <summary>
	/// The point that lies distance further along the curve than the point at time.
	/// </summary>
	public Vector3 GetPositionAtDistance(float distance, float time)
	{
		var curve = GetBezier();
		return curve.GetPointAtTime(curve.GetTimeAtDistance(curve.GetDistanceAtTime(time) + distance));
	}
}
