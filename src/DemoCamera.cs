/*
 * Moves and aims a camera each physics step. The look mode picks a target rotation, which gets a
 * local Euler offset and is slerped toward from the current rotation. The move mode then picks a
 * target position that the camera eases toward. Curve modes read the baked curve at the distance
 * in positionOnCurve.z. A random shake is added after each step and undone at the start of the
 * next, and other methods switch lights and effects, start shakes, or snap the camera.
 */
using UnityEngine;


public class DemoCamera : MonoBehaviour
{
	public BezierCurveManager curve;
	public Transform target;
	
	public CameraMoveMode moveMode = CameraMoveMode.Move;
	public CameraLookMode lookMode = CameraLookMode.RotateWorld;
	public Vector3 positionOnCurve = Vector3.zero;
	public Vector3 velocityOnCurve = Vector3.zero;
	public Vector3 moveVelocity = Vector3.zero;
	public Vector3 moveAccel = Vector3.zero;
	public Vector3 targetOffset = Vector3.zero;
	public Vector3 rotationVelociy = Vector3.zero;
	public Vector3 rotationOffsetLocal = Vector3.zero;
	/// <summary>
	/// Multiplies moveAccel each step in Move and MoveLocal; at 0.99 the acceleration halves in
	/// about 69 steps.
	/// </summary>
	public float accelKillMultiplier = 0.99f;
	public float cameraShake = 0.0f;
	public float cameraShakeFade = 1.0f;
	
	/// <summary>
	/// Shake rotation applied last step, kept so the next step can undo it first.
	/// </summary>
	private Vector3 shake = Vector3.zero;
	
	public Light mainLight;
	public Light bottomLight;
	
	/// <summary>
	/// Fraction of the remaining gap closed each step: 0.1 closes 10%, 1 jumps straight to the
	/// target position.
	/// </summary>
	public float moveSmoothing = 0.1f;
	public float rotationSmoothing = 0.05f;
	
	/// <summary>
	/// Restores movement, look and smoothing settings to their defaults; cameraShake and
	/// cameraShakeFade are left unchanged.
	/// </summary>
	public void Reset()
	{
		moveMode = CameraMoveMode.Move;
		lookMode = CameraLookMode.RotateWorld;
		positionOnCurve = Vector3.zero;
		moveVelocity = Vector3.zero;
		targetOffset = Vector3.zero;
		rotationVelociy = Vector3.zero;
		rotationOffsetLocal = Vector3.zero;
		velocityOnCurve = Vector3.zero;
		moveAccel = Vector3.zero;
		accelKillMultiplier = 0.99f;
		moveSmoothing = 0.1f;
		rotationSmoothing = 0.05f;
	}
	
	private void FixedUpdate()
	{	
		transform.Rotate(-shake);
		
		positionOnCurve += velocityOnCurve * Time.fixedDeltaTime;
		
		// The starting rotation is saved because several modes below rotate the transform
		// directly; the final Slerp blends from this value and replaces whatever they set.
		var originalRot = transform.rotation;
		var newRot = transform.rotation;
		
		if(lookMode == CameraLookMode.RotateLocal)
		{
			// Update rotation from Eulers
			transform.Rotate(rotationVelociy, Space.Self);
			newRot = transform.rotation;
		}
		else if(lookMode == CameraLookMode.RotateWorld)
		{
			// Update rotation from Eulers
			transform.Rotate(rotationVelociy, Space.World);
			newRot = transform.rotation;
		}
		else if(lookMode == CameraLookMode.LookAtTarget)
		{
			// Set rotation to look at target
			transform.LookAt(target);
			newRot = transform.rotation;
			
		}
		else if(lookMode == CameraLookMode.SameAsTarget)
		{
			// Set rotation to same as target
			newRot = target.rotation;
			
		}
		else if(lookMode == CameraLookMode.FollowCurveDirection)
		{
			// Rotation based on curve
			var curveInfo = curve.GetBakedInfoAtDistanceInterpolated(positionOnCurve.z);
			
			transform.LookAt(transform.position + curveInfo.direction, curveInfo.up);
			newRot = transform.rotation;
		}
		else if(lookMode == CameraLookMode.LookAtCurve)
		{
			// Look at the point on the curve
			var curveInfo = curve.GetBakedInfoAtDistanceInterpolated(positionOnCurve.z);
			transform.LookAt(curveInfo.position);
			newRot = transform.rotation;
			
		}
		
		// Add on offsets
		newRot *= Quaternion.Euler(rotationOffsetLocal);
		
		// Smooth the rotation
		transform.rotation = Quaternion.Slerp(originalRot, newRot, rotationSmoothing);
		
		
		// Update position
		var targetPos = transform.position;
		
		if(moveMode == CameraMoveMode.Move)
		{
			// Update position in world space
			moveVelocity += moveAccel * Time.fixedDeltaTime;
			targetPos = transform.position + moveVelocity * Time.fixedDeltaTime;
			
			// reduce accel so it doesn't go crazy
			moveAccel *= accelKillMultiplier;
		}
		
		if(moveMode == CameraMoveMode.MoveLocal)
		{
			// Update position in camera space
			moveVelocity += moveAccel * Time.fixedDeltaTime;
			// Velocity and acceleration are stored in camera space and converted each step.
			targetPos = transform.position + transform.TransformDirection(moveVelocity) * Time.fixedDeltaTime;
			
			// reduce accel so it doesn't go crazy
			moveAccel *= accelKillMultiplier;
		}
		else if(moveMode == CameraMoveMode.OffsetFromTargetInCameraSpace)
		{
			// Offset position in camera space
			targetOffset += moveVelocity * Time.fixedDeltaTime;
			// Offset axes come from the camera's rotation just set above, so turning the camera
			// swings it around the target.
			targetPos = target.position + transform.up * targetOffset.y + transform.right * targetOffset.x + transform.forward * targetOffset.z;
			
		}
		else if(moveMode == CameraMoveMode.OffsetFromTargetInObjectSpace)
		{
			// Offset position in objects space
			targetOffset += moveVelocity * Time.fixedDeltaTime;
			// Offset is in the target's local space, so it follows the target's rotation and
			// scale.
			targetPos = target.TransformPoint(targetOffset);
			
		}
		
		if(moveMode == CameraMoveMode.FollowCurve)
		{
			var curveInfo = curve.GetBakedInfoAtDistanceInterpolated(positionOnCurve.z);
			// E.g. positionOnCurve (2, 1, 50) puts the camera 2 units to the side and 1 up from
			// the curve point at distance 50.
			targetPos = curveInfo.position + positionOnCurve.x * curveInfo.side + positionOnCurve.y * curveInfo.up;
		}
		
		// smooth movement
		transform.position -= (transform.position - targetPos) * moveSmoothing;
		
		
		// Update shake
		shake = Random.onUnitSphere * cameraShake;
		transform.Rotate(shake);
		// A fade below 1 shrinks the shake each step; 0.9 leaves about 35% after 10 steps.
		cameraShake *= cameraShakeFade;
	}
	
	public void PositionLikeObject(GameObject target) {
		transform.position = target.transform.position;
		transform.rotation = target.transform.rotation;
	}
	
	public void SnapToTarget()
	{
		// Runs one step with both smoothing factors at 1 so the camera jumps to its computed pose,
		// then restores them; curve position, velocities and shake still advance.
		var prevRot = rotationSmoothing;
		var prevMove = moveSmoothing;
		
		moveSmoothing = 1.0f;
		rotationSmoothing = 1.0f;
		
		FixedUpdate();
		
		moveSmoothing = prevMove;
		rotationSmoothing = prevRot;
	}
	
	public void ToggleDarkness(bool enable)
	{		
		// Darkness disables both effects, dims the main light and turns off the bottom light;
		// leaving darkness reverses this with main light 0.5.
		GetComponent<GlowEffect>().enabled = !enable;
		GetComponent<Bloom>().enabled = !enable;
		SetGlow(1.0f);
		
		if(enable)
		{		
			mainLight.intensity = 0.2f;
			bottomLight.enabled = false;
		}
		else
		{
			mainLight.intensity = 0.5f;
			bottomLight.enabled = true;
		}
	}
	
	public void SetGlow(float glow)
	{
	    this.GetComponent<GlowEffect>().glowTint = Color.white * glow;
	}
	
	public void SetBloom(bool enable)
	{
		this.GetComponent<Bloom>().enabled = enable;
	}
	
	public void GotoCredits()
	{
		this.GetComponent<GlowEffect>().enabled = true;
		this.GetComponent<Bloom>().enabled = false;
		this.SetGlow(0.5f);
		mainLight.enabled = false;
		bottomLight.enabled = false;
	}
	
	public void Shake(float shakeAmount, float shakeFadeMultiplier)
	{
		cameraShake = shakeAmount;
		cameraShakeFade = shakeFadeMultiplier;
	}
	
	public void DoPartyTime()
	{
		this.GetComponent<PartyTime>().enabled = true;
	}
}
