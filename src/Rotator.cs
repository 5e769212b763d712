/*
 * Spins the object by rotationSpeed degrees per second, which grows by rotationAccel and is scaled
 * by the friction multiplier each step.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
	public Vector3 rotationSpeed = Vector3.zero;

	public Vector3 rotationAccel = Vector3.zero;

	public float rotationFrictionMultiplier = 1.0f;

	void Start ()
	{

	}
	
	void FixedUpdate ()
	{
		rotationSpeed += rotationAccel * Time.fixedDeltaTime;
		rotationSpeed *= rotationFrictionMultiplier;

		transform.Rotate(rotationSpeed * Time.fixedDeltaTime);
	}
}
