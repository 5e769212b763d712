/*
 * Twists a mesh around its local Y axis every frame, rotating each vertex in the XZ plane by its
 * height times twist. The Horizontal axis changes twist at up to 2 per second.
 */
using UnityEngine;

public class GeometryTest : MonoBehaviour
{
	Mesh mesh;

	Vector3[] baseVertices;

	public float twist = 1.0f;

	void Start ()
	{
		mesh = GetComponent<MeshFilter>().mesh;

		baseVertices = mesh.vertices;
	}
	
	void Update ()
	{
		twist += Input.GetAxis("Horizontal") * Time.deltaTime * 2;

		// Rebuilt from the stored baseVertices each frame, so twists never compound.
		Vector3[] newVertices = new Vector3[baseVertices.Length];
		for (int i = 0; i < newVertices.Length; i++)
		{
			newVertices[i] = DoTwist(baseVertices[i], baseVertices[i].y * twist);
		}

		mesh.vertices = newVertices;
		mesh.RecalculateBounds();
		mesh.RecalculateNormals();
	}

	Vector3 DoTwist(Vector3 pos, float t)
	{
		float sinR = Mathf.Sin(t);
		float cosR = Mathf.Cos(t);

		Vector3 outPos = Vector3.zero;

		outPos.x = pos.x * cosR - pos.z * sinR;
		outPos.z = pos.x * sinR + pos.z * cosR;
		outPos.y = pos.y;
		
		return outPos;
	}
}
