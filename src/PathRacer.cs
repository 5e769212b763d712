/*
 * Drives a car along a baked curve in track space, with z as distance along it, x as sideways
 * offset and y as height. Velocity grows, drops on climbs, is pushed off the edges and nearby
 * cars, and is damped each step.
 */
using UnityEngine;

public class PathRacer : MonoBehaviour
{
	public Texture[] allTextures;

	public Vector3 positionInTrack = Vector3.zero;

	public BezierCurveManager curve;

	public Vector3 velocity = Vector3.zero;

	float trackWidth = 3.0f;

	float addedRotation = 0;
	CurveInfo info;
	CurveInfo prevInfo;

	PathRacer[] allCars;

	float fadeValue = 0;
	float fadeSpeed = 0;

	// Use this for initialization
	void Start ()
	{
		velocity.z = 30;
	}

	public void SetTexture(int i){
		if(i < allTextures.Length){
			transform.GetChild(0).renderer.materials[1].mainTexture = allTextures[i];
		}
	}
	
	// Update is called once per frame
	void FixedUpdate ()
	{
		// After FadeIn, fadeValue reaches 25 in about one second and is no longer written.
		if(fadeValue < 25){
			fadeValue += fadeSpeed * Time.deltaTime;
			transform.GetChild(0).renderer.materials[0].SetFloat("_SliceAmount",fadeValue);
			transform.GetChild(0).renderer.materials[1].SetFloat("_SliceAmount",fadeValue);
		}

		if (prevInfo == null)
		{
			prevInfo = curve.GetBakedInfoAtDistanceInterpolated(0);
			// Cars are gathered once on the first step, so only those existing then are avoided.
			allCars = (PathRacer[])FindObjectsOfType(typeof(PathRacer));
		}

		positionInTrack += velocity * Time.fixedDeltaTime;
		info = curve.GetBakedInfoAtDistanceInterpolated(positionInTrack.z);

		transform.position = info.position + positionInTrack.x * info.side + positionInTrack.y * info.up;
		transform.LookAt(transform.position + info.direction, info.up);

		transform.Rotate(0,addedRotation,0);

		velocity.x += Random.Range(-0.05f,0.05f);
		velocity.z += Random.Range(-0.1f,0.1f);
		velocity.z += Time.fixedDeltaTime * 19;

		velocity.z -= info.direction.y * 0.45f;

		float distToEdge = trackWidth - Mathf.Abs(positionInTrack.x);
		if (distToEdge <= 0.01f)
		{
			velocity.x = -Mathf.Sign(positionInTrack.x) * 1.0f;
		}
		else if (distToEdge < 0.5f)
		{
			// E.g. x 2.8 leaves 0.2 to the edge, so mag is 5 and velocity.x drops by 0.375 toward
			// the centre.
			float mag = 1.0f / (distToEdge);
			velocity.x -= mag * Mathf.Sign(positionInTrack.x) * 0.075f;
		}

		for (int i = 0; i < allCars.Length; i++)
		{
			if (allCars[i] != this)
			{
				PathRacer pr = allCars[i];
				Vector3 diff = pr.positionInTrack - positionInTrack;
				
				if (diff.magnitude < 3.0f)
				{
					// At 1.5 apart mag is 2, a push of 0.3 away, with its height part removed.
					float mag = 1.0f / (diff.magnitude / 3.0f);
					
					Vector3 bounce = -diff.normalized * mag * 0.15f;
					bounce.y = 0;
					
					velocity += bounce;
				}
			}
		}



		velocity *= 0.99f;

		CurveInfo nextInfo = curve.GetBakedInfoAtDistanceInterpolated(positionInTrack.z + 4.0f);

		Vector3 prevForward = info.direction;
		Vector3 prevNormal = info.up;
		Vector3 curForward = nextInfo.direction;

		// The direction 4 units ahead, projected onto the current up plane, gives a signed angle
		// that feeds addedRotation, which decays 6% per step.
		Vector3 projectedForward = curForward - (prevNormal * Vector3.Dot(prevNormal,curForward));

		float addedAngle = Vector3.Angle(prevForward,projectedForward);
		if(Vector3.Dot(prevNormal,Vector3.Cross(prevForward,projectedForward)) < 0){
			addedAngle = -addedAngle;
		}

		addedRotation += addedAngle * 0.12f;
		addedRotation *= 0.94f;

		prevInfo = info;
	}

	public void FadeIn(){
		fadeSpeed = 25;
	}
}
