/*
 * Bends a mesh once along a baked curve. Each vertex's local z plus addedDist becomes a distance
 * along the curve, and its x and y become offsets along the curve's side and up vectors there.
 */
using UnityEngine;

public class PathFollow : MonoBehaviour
{
	public BezierCurveManager curve;

	public float addedDist;

	Mesh mesh;
	Vector3[] baseVertices;
	bool done = false;
	
	// Use this for initialization
	void Start ()
	{
		mesh = GetComponent<MeshFilter>().mesh;
		baseVertices = mesh.vertices;
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// The done flag limits the bend to the first FixedUpdate after Start has stored
		// baseVertices.
		if (baseVertices != null && !done)
		{
			done = true;
			ApplyDistance();
		}
	}

	public void ApplyDistance()
	{
		Vector3[] newVertices = new Vector3[baseVertices.Length];
		for (int i = 0; i < newVertices.Length; i++)
		{
			Vector3 prevV = baseVertices[i];

			float dist = prevV.z + addedDist;
			CurveInfo curveInfo = curve.GetBakedInfoAtDistanceInterpolated(dist);
			if (curveInfo == null)
			{
				print(dist);
			}

			Vector3 pos = curveInfo.position;
			Vector3 side = curveInfo.side;
			Vector3 up = curveInfo.up;

			// E.g. vertex (1, 0.5, 2) with addedDist 10 lands at the curve point 12 along, moved 1
			// sideways and 0.5 up.
			newVertices[i] = pos + prevV.x * side + prevV.y * up;
		}

		mesh.vertices = newVertices;
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		renderer.materials[0].SetFloat ("_AddedDistance",addedDist);
		renderer.materials[1].SetFloat ("_AddedDistance",addedDist);
	}

	Vector3 GetPositionAtDistance(float dist)
	{
		return curve.GetBakedInfoAtDistance(dist).position;
	}

	Vector3 GetDirectionAtDistance(float dist)
	{
		Vector3 curPos = GetPositionAtDistance(dist);
		// Direction is a forward difference over 0.01 of distance.
		Vector3 nextPos = GetPositionAtDistance(dist + 0.01f);

		return (nextPos - curPos).normalized;
	}

	Vector3 GetSideAtDistance(float dist)
	{
		// World up crossed with the direction gives a horizontal side, and up then comes from
		// direction crossed with side.
		return Vector3.Cross(Vector3.up,GetDirectionAtDistance(dist)).normalized;
	}

	Vector3 GetUpAtDistance(float dist)
	{
		Vector3 side = GetSideAtDistance (dist);
		Vector3 dir = GetDirectionAtDistance (dist);
		return Vector3.Cross(dir,side).normalized;
	}
}
