/*
 * Runs a fixed timeline of show cues from its own Update: each block calls CheckTrigger with a cue
 * time and, when it fires, moves or reconfigures the shared DemoCamera, switches scene parts on or
 * off, changes global physics gravity and starts fades. The two GeometryPathSpawner references are
 * driven through their cutOffDist, spawnSpeed and spawnAccel fields, and both are destroyed at
 * fixed points, so any use of them must stay before those points. Most cue times are whole or half
 * multiples of BEATTIME, and the run ends by quitting the application.
 */
using UnityEngine;

public class Demoscene : TimedEvents {
	public GeometryPathSpawner raceTrackRoadManager, trackIntroRoadManager;
	public GameObject part_Shoutouts, part_IntroTerrain, part_Credits;
	public DemoCamera camera;
	public Rotator venus;
	public GameObject apache;
	public TowerAnim venusCannon;
	public GameObject blob;
	/// <summary>
	/// Credit texts switched on one by one after the credits start; indices 0 to 4 are used, so the
	/// array needs at least five entries.
	/// </summary>
	public GameObject[] texts;
	
	/// <summary>
	/// HALFTIME is half of BEATTIME, and most cue times below are multiples of BEATTIME, e.g.
	/// 15.48387 is 2 beats, 23.225803 is 3, 30.96774 is 4, 38.709675 is 5 and 46.451607 is 6.
	/// </summary>
	private const float BEATTIME = 7.741935f;
	private const float HALFTIME = 3.8709674f;
	
	// Use this for initialization
	void Start () {
		
		// These start hidden and are switched on by later cues: shoutouts and credits by their
		// sections, venus at the track start, apache at earthStartTime plus one beat.
		part_Shoutouts.SetActive(false);
		part_Credits.SetActive(false);
		venus.gameObject.SetActive(false);
		apache.SetActive(false);
		
		// Both CannonFaders start here and are faded out later: ballHole at 52.949 over 1,
		// revisionOuterRing at earthStartTime over 15.
		GameObject.Find("revisionOuterRing").GetComponent<CannonFader>().FadeIn(0.1f);
		GameObject.Find("ballHole").GetComponent<CannonFader>().FadeIn(0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		// Advances the inherited timer before any CheckTrigger call, so every check in this frame
		// sees the same new time.
		UpdateTimer();
		
		if(CheckTrigger(0))
		{
			camera.SetGlow(0.1f);	
		}
		
		// Ball in tunnel
		
		float scene1Time = 15.48387f;
		// scene1Time is 2 beats; the camera cues that follow it sit 1, 2, 3, 4 and 5 beats later.
		if( CheckTrigger(scene1Time) ) {
			// With the Fader shown below, FadeIn drives alpha from full down to zero, so these two
			// objects disappear over 3.
			GameObject.Find("BGPlane").GetComponent<Fader>().FadeIn(3.0f);
			GameObject.Find("IntroLogo").GetComponent<Fader>().FadeIn(3.0f);
			
			// Physics.gravity is global and stays at this value until the cue at 50 raises it to
			// -1000; the credits cue sets it back to -10.
			Physics.gravity = new Vector3(0, -300, 0);
			
			camera.SetGlow(0.3f);
			
			// Turning off isKinematic lets the blob fall under the gravity set above; the camera
			// then follows it from a fixed offset behind and above.
			blob.rigidbody.isKinematic = false;
	        blob.transform.position -= Vector3.up*0.1f;
			
			camera.Reset();
			camera.lookMode = CameraLookMode.RotateWorld;
			camera.moveMode = CameraMoveMode.OffsetFromTargetInCameraSpace;
			camera.target = blob.transform;
			camera.targetOffset = new Vector3(0, 65, -250);
			camera.SnapToTarget();
		}
		// This cue does not call Reset, so target is still the blob set in the previous cue, and
		// LookAtTarget now aims at it from CamPos19.
		if( CheckTrigger(scene1Time+BEATTIME) ) {
			camera.PositionLikeObject(GameObject.Find("CamPos19"));
			camera.lookMode = CameraLookMode.LookAtTarget;
			camera.moveMode = CameraMoveMode.Move;
			camera.rotationOffsetLocal = new Vector3(-10, 0,0);
			
			camera.SnapToTarget();
		}
		
		
		if( CheckTrigger(scene1Time+(15.48387f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos20"));
			camera.rotationVelociy = new Vector3(0, 4, 2);
		}
		
		if( CheckTrigger(scene1Time+(23.225803f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos21"));
			camera.rotationVelociy = new Vector3(0, 1.5f, 0);
		}
		if( CheckTrigger(scene1Time+(30.96774f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos22"));
			camera.moveVelocity = new Vector3(0, 100, -100);
		}
		if( CheckTrigger(scene1Time+(38.709675f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos23"));
			camera.rotationVelociy = new Vector3(0, -2, 0.5f);
			camera.moveVelocity = new Vector3(0, -100, 0);
		}
		
		
		// Tube with ball
		
		if( CheckTrigger(50) ) {
			Physics.gravity = new Vector3(0, -1000, 0);
			
			blob.rigidbody.drag = 0.1f;
		}
		
		if( CheckTrigger(52.949f) ) {
			
			// Fade out hole
			GameObject.Find("ballHole").GetComponent<CannonFader>().FadeOut(1);
		}
		
		// Earth after tube
		
		float earthStartTime = 61.935f;
		// earthStartTime ≈ 8 beats (7.741935 × 8 ≈ 61.935).
		if( CheckTrigger(earthStartTime) ) {
			
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos24"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(1000, 0, 0);
			camera.rotationVelociy = new Vector3(0, -2, 0);
			
			// Starts the tower animation on venusCannon together with the first earth shot and a
			// camera shake.
			venusCannon.StartAnimation();
			
			camera.Shake(0.12f, 0.98f);
			
			// Fade everything in
			GameObject.Find("revisionOuterRing").GetComponent<CannonFader>().FadeOut(15);
		}
		// HALFTIME puts this cut half a beat after the earth start, at about 65.81.
		if( CheckTrigger(earthStartTime+(HALFTIME)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos27"));
			
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.lookMode = CameraLookMode.RotateLocal;
			camera.moveVelocity = new Vector3(0, -300, 0);
			camera.rotationVelociy = new Vector3(-0.7f, 0, 0);
		}
		
		if( CheckTrigger(earthStartTime+(BEATTIME)) ) {
			
			apache.SetActive(true);
			
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos25"));
			
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, -300);
			
			camera.Shake(2.0f, 0.95f);
		}
		
		if( CheckTrigger(earthStartTime+(15.48387f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos26"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, -100);
		}
		
		
		// 19.354837 is 2.5 beats, so this cut lands between the 2-beat and 3-beat cues.
		if( CheckTrigger(earthStartTime+(19.354837f)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos28"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, -100);
		}
		
		// The camera switches to riding the intro road's curve; positionOnCurve and
		// velocityOnCurve are set per axis on that curve.
		if( CheckTrigger(earthStartTime+(23.225803f)) ) {
			camera.Reset();
			camera.lookMode = CameraLookMode.FollowCurveDirection;
			camera.moveMode = CameraMoveMode.FollowCurve;
			camera.curve = trackIntroRoadManager.curve;
			camera.positionOnCurve = new Vector3(0, 305, 440);
			camera.velocityOnCurve = new Vector3(0, -28.5f, 120);
			camera.rotationOffsetLocal = new Vector3(40, 0, 0);
			camera.SnapToTarget();
			
			camera.Shake(0.2f, 1);
		}
		
		if( CheckTrigger(earthStartTime+(30.96774f)) ) {
			
			// Shake for a sec
			camera.Shake(0.2f, 0.95f);
			// The spawner adds spawnSpeed × deltaTime to cutOffDist each frame, so this jumps the
			// cut-off to 1430 and then keeps it moving at 85 per unit of time.
			trackIntroRoadManager.cutOffDist = 1430;
			trackIntroRoadManager.spawnSpeed = 85;
			
			// Speed up a little
			camera.velocityOnCurve = new Vector3(0, -20, 105);
			
		}
		
		// End of earth, start of track
		
		float track1StartTime = 95.871f + 0.0f;
		// track1StartTime is 95.871; the cues after it are offsets of 2.5, 6, 10, 15 and 19.5 from
		// it.
		if( CheckTrigger(track1StartTime) ) {
			
			venus.gameObject.SetActive(true);
			
			// The intro terrain is hidden here, while venus, hidden since Start, becomes active.
			part_IntroTerrain.SetActive(false);
			camera.ToggleDarkness(false);
			
			camera.Reset();
			
			camera.moveVelocity = new Vector3(150, -10, 80);
			camera.rotationVelociy = new Vector3(1, -3, 1);
			camera.PositionLikeObject(GameObject.Find("CamPos6"));
			
			// Cleanup unused track
			trackIntroRoadManager.cutOffDist = 1675;
			trackIntroRoadManager.spawnSpeed = 80;
		}
		
		// Run towards cebit sign
		if( CheckTrigger(track1StartTime+2.5f) ) {
			camera.Reset();
			camera.lookMode = CameraLookMode.RotateWorld;
			camera.moveMode = CameraMoveMode.OffsetFromTargetInCameraSpace;
			camera.rotationVelociy = new Vector3(0, 5, 0);
			
			camera.PositionLikeObject(GameObject.Find("CamPos7"));
			// CamTarget7 is looked up by name; the camera then keeps targetOffset (0, 0, -80) from
			// it.
			camera.target = GameObject.Find("CamTarget7").transform;
			camera.targetOffset = new Vector3(0, 0, -80);
			camera.rotationSmoothing = 0.1f;
			camera.SnapToTarget();
		}
		
		// Back to track
		if( CheckTrigger(track1StartTime+6f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos8"));
			
			camera.moveMode = CameraMoveMode.FollowCurve;
			camera.curve = trackIntroRoadManager.curve;
			// Set writes the curve position and velocity in place, after Reset and before
			// SnapToTarget.
			camera.positionOnCurve.Set(0,2,2157);
			camera.velocityOnCurve.Set(0,0,82);
			camera.SnapToTarget();
		}
		
		// Lower 10
		if( CheckTrigger(track1StartTime+10) ) {
			// There is no Reset here, so moveMode Move and LookAtCurve still use the intro curve
			// assigned in the previous cue.
			camera.PositionLikeObject(GameObject.Find("CamPos9"));
			camera.lookMode = CameraLookMode.LookAtCurve;
			camera.moveMode = CameraMoveMode.Move;
		}
		
		// Lower to ground
		if( CheckTrigger(track1StartTime+15) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos10"));
			camera.moveVelocity = new Vector3(0, -225, 0);
		}
		
		// Absolute time 114.7 falls between track1StartTime + 15 (110.871) and + 19.5 (115.371),
		// so the shake plays over the CamPos10 descent.
		if( CheckTrigger(114.7f) ) {
			camera.Shake(0.3f, 0.95f);
		}
		
		// Back to world rotation and of to a new angle
		if( CheckTrigger(track1StartTime+19.5f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos11"));
			camera.lookMode = CameraLookMode.RotateWorld;
			
			camera.moveVelocity = new Vector3(-50, 100, -250);
			camera.rotationVelociy = new Vector3(0, -4, -2);
		}
		
		// STARTTIMESTAMP Race track part, BOUNCING CARS
		float track2StartTime = 123.871f + 0.0f;
		float trackStartCutOff = 45;
		if( CheckTrigger(track2StartTime) ) {
			// DestroyAll also destroys the intro spawner's own GameObject, and no later cue
			// touches trackIntroRoadManager.
			trackIntroRoadManager.DestroyAll();
			
			// Spawn cars
			trackStartCutOff = 45;
			// Cars must exist before any GetCar call; offset 45 moves the whole grid 45 along z,
			// so car 0 sits at z = 6 + 45 = 51.
			raceTrackRoadManager.SpawnCars(trackStartCutOff);
			
			// Move camera
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos5"));
			camera.moveVelocity = new Vector3(-15, -15, 375);
			camera.rotationVelociy = new Vector3(-1, -4, 0);
			camera.moveAccel = new Vector3(0, 0, -20);
			
			// Move track
			raceTrackRoadManager.cutOffDist = trackStartCutOff;
			raceTrackRoadManager.spawnSpeed = 40;
		}
		
		// Show cars in random order
		if( CheckTrigger(track2StartTime+1) ) {
			// GetCar indexes the racer list directly, so indices 0 to 18 need numCars of at least
			// 19, or the list throws.
			raceTrackRoadManager.GetCar(0).FadeIn();
		}
		if( CheckTrigger(track2StartTime+2) ) {
			raceTrackRoadManager.GetCar(1).FadeIn();
		}
		if( CheckTrigger(track2StartTime+2.5f) ) {
			raceTrackRoadManager.GetCar(2).FadeIn();
		}
		if( CheckTrigger(track2StartTime+3) ) {
			raceTrackRoadManager.GetCar(3).FadeIn();
		}
		if( CheckTrigger(track2StartTime+3.5f) ) {
			raceTrackRoadManager.GetCar(4).FadeIn();
		}
		if( CheckTrigger(track2StartTime+4) ) {
			raceTrackRoadManager.GetCar(5).FadeIn();
		}
		if( CheckTrigger(track2StartTime+4.25f) ) {
			raceTrackRoadManager.GetCar(6).FadeIn();
		}
		if( CheckTrigger(track2StartTime+4.5f) ) {
			raceTrackRoadManager.GetCar(7).FadeIn();
		}
		if( CheckTrigger(track2StartTime+4.75f) ) {
			raceTrackRoadManager.GetCar(8).FadeIn();
		}
		if( CheckTrigger(track2StartTime+5f) ) {
			raceTrackRoadManager.GetCar(9).FadeIn();
		}
		if( CheckTrigger(track2StartTime+5.25f) ) {
			raceTrackRoadManager.GetCar(10).FadeIn();
		}
		if( CheckTrigger(track2StartTime+5.5f) ) {
			raceTrackRoadManager.GetCar(11).FadeIn();
		}
		if( CheckTrigger(track2StartTime+5.75f) ) {
			raceTrackRoadManager.GetCar(12).FadeIn();
		}
		if( CheckTrigger(track2StartTime+6f) ) {
			raceTrackRoadManager.GetCar(13).FadeIn();
		}
		if( CheckTrigger(track2StartTime+6.25f) ) {
			raceTrackRoadManager.GetCar(14).FadeIn();
			raceTrackRoadManager.GetCar(15).FadeIn();
		}
		if( CheckTrigger(track2StartTime+6.5f) ) {
			raceTrackRoadManager.GetCar(16).FadeIn();
			raceTrackRoadManager.GetCar(17).FadeIn();
		}
		if( CheckTrigger(track2StartTime+6.75f) ) {
			raceTrackRoadManager.GetCar(18).FadeIn();
		}
		
		// Follow curve
		if( CheckTrigger(track2StartTime+8) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos1"));
			
			// The curve is the race road's curve, used by LookAtCurve while moveMode Move drifts
			// the camera at moveVelocity.
			camera.curve = raceTrackRoadManager.curve;
			camera.lookMode = CameraLookMode.LookAtCurve;
			camera.moveMode = CameraMoveMode.Move;
			
			camera.moveVelocity = new Vector3(-20, 0, 70);
			camera.velocityOnCurve.Set(0,0,40);
			camera.positionOnCurve.Set(0, 0, 405);
			
			camera.rotationSmoothing = 0.005f;
		}
		
		if( CheckTrigger(track2StartTime+11.5f) ) {
			// Adds acceleration to the camera movement from this cue on; Reset is not called here,
			// so the CamPos1 setup remains.
			camera.moveAccel = new Vector3(10, 10, -25);
			camera.accelKillMultiplier = 0.995f;
		}
		
		// Rotate to front car
		if( CheckTrigger(track2StartTime+14.5f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos2"));
			camera.moveVelocity = new Vector3(0, 0, 10);
		}
		
		if( CheckTrigger(track2StartTime+17.5f) ) {
			camera.PositionLikeObject(GameObject.Find("CamPos3"));
			camera.moveVelocity = new Vector3(70, 20, -35);
			camera.rotationVelociy = new Vector3(-3f, -5, 0);
		}
		
		if( CheckTrigger(track2StartTime+21f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos4"));
			camera.lookMode = CameraLookMode.LookAtTarget;
			// GetFrontCar returns the car with the largest positionInTrack.z, and the camera keeps
			// looking at that car's transform.
			camera.target = raceTrackRoadManager.GetFrontCar();
			camera.rotationSmoothing = 0.025f;
			camera.moveVelocity = new Vector3(10, 20, 10);
		}
		
		// Front to back
		if( CheckTrigger(track2StartTime+25f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos12"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, 80);
		}
		
		if( CheckTrigger(track2StartTime+28f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos13"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, 80);
			
			// Start shake
			camera.Shake(0.1f, 0.99f);
		}
		
		// track3StartTime ≈ 20 beats (about 154.839).
		float track3StartTime = 154.839f + 0.0f;
		if( CheckTrigger(track3StartTime) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos14"));
			
			// Spawn stuff at the back
			raceTrackRoadManager.spawnAccel = 100;
			
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(100, 0, 0);
			camera.rotationVelociy = new Vector3(0, -1f, 0);
			
			// Cutoff
			raceTrackRoadManager.Skip(125);
			
			// SpiegelFade is found on a child of venus; the rotation cue one unit later then spins
			// venus with friction.
			venus.GetComponentInChildren<SpiegelFade>().FadeIn();
		}
		
		if( CheckTrigger(track3StartTime+1) ) {
			venus.rotationAccel = new Vector3(0, 5, 0); 
			venus.rotationFrictionMultiplier = 0.994f;
		}
		
		if( CheckTrigger(track3StartTime+2) ) {
			raceTrackRoadManager.spawnAccel = 0;
		}
		
		if( CheckTrigger(track3StartTime+(BEATTIME)) ) {
			// Show against driving car
			camera.Reset();
			
			camera.moveMode = CameraMoveMode.FollowCurve;
			camera.lookMode = CameraLookMode.FollowCurveDirection;
			camera.curve = raceTrackRoadManager.curve;
			
			// positionInTrack is a Vector3 struct, so this copy keeps the back car's z while the
			// next two lines replace x and y with a fixed lane offset.
			PathRacer backCar = raceTrackRoadManager.GetBackCar().GetComponent<PathRacer>();
			
			camera.positionOnCurve = backCar.positionInTrack;
			camera.positionOnCurve.x = -2.5f;
			camera.positionOnCurve.y = 2;
			camera.velocityOnCurve = new Vector3(0, 0, 37);
			camera.rotationOffsetLocal = new Vector3(-10, 50, 3);
			
			camera.SnapToTarget();
			
			camera.Shake(0.25f, 1);
		}
		
		// SHOUTOUTS ----------------------------
		
		float shoutoutStartTime = 170.323f+0.0f;
		// shoutoutStartTime ≈ 22 beats; DestroyAll removes the race road, its cars and the race
		// spawner, and no later cue uses raceTrackRoadManager.
		if( CheckTrigger(shoutoutStartTime) ) {
			camera.Shake(0, 1);
			
			part_Shoutouts.SetActive(true);
			
			raceTrackRoadManager.DestroyAll();
			camera.ToggleDarkness(true);
			
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos15"));
			camera.moveVelocity = new Vector3(15, 5, -50);
			camera.rotationVelociy = new Vector3(-1.5f, -4, -1.5f);
		}
		
		// Cut to nb
		if( CheckTrigger(shoutoutStartTime+BEATTIME) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos16"));
			camera.moveVelocity = new Vector3(0, 2, -80);
			camera.rotationVelociy = new Vector3(1, -0.5f, 0);
		}
		
		// Rotate logo's
		
		if( CheckTrigger(shoutoutStartTime+11.5f) ) {
			// Each logo's Rotator2 gets identity as its target rotation, one second apart for the
			// three logos.
			GameObject.Find("shoutout_reclame_asd").GetComponent<Rotator2>().targetRotation = Quaternion.identity;
		}
		if( CheckTrigger(shoutoutStartTime+12.5f) ) {
			GameObject.Find("shoutout_reclame_knoeki").GetComponent<Rotator2>().targetRotation = Quaternion.identity;
		}
		if( CheckTrigger(shoutoutStartTime+13.5f) ) {
			GameObject.Find("shoutout_reclame_HBC").GetComponent<Rotator2>().targetRotation = Quaternion.identity;
		}
		
		// Cut to driver
		if( CheckTrigger(shoutoutStartTime+BEATTIME*2f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos33"));
			camera.lookMode = CameraLookMode.RotateLocal;
			camera.moveVelocity = new Vector3(-5, 0, -110);
			camera.moveAccel = new Vector3(0, 0, 18);
			camera.rotationVelociy = new Vector3(-3, -2, 2);
		}
		
		// Cut to merc
		if( CheckTrigger(shoutoutStartTime+23.225803f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos17"));
			camera.moveVelocity = new Vector3(7, 5, -50);
			camera.rotationVelociy = new Vector3(1, -1, 1);
		}
		
		// Go to credits
		float creditsStart = 201.291f;
		if( CheckTrigger(creditsStart) )
		{
			Physics.gravity = new Vector3(0, -10, 0);
			
			// Change tone mapping
			camera.GotoCredits();
		
			
			part_Shoutouts.SetActive(false);
			part_Credits.SetActive(true);
			// CreditsTerrain is found by name and only its renderer is enabled, together with the
			// credits part.
			GameObject.Find("CreditsTerrain").renderer.enabled = true;
			
			// Fly in
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos29"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(10, 0, 0);
			
			camera.rotationVelociy = new Vector3(0, 2.7f, -0.25f);
		}
		
		if( CheckTrigger(creditsStart+(BEATTIME)) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos30"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.lookMode = CameraLookMode.RotateLocal;
			camera.moveVelocity = new Vector3(10, 3, 0);
			camera.rotationVelociy = new Vector3(0.2f, 1.85f, 0);
		}
		
		// Credit texts follow the CamPos30 cut: the first 0.01 after it, texts[3] a full beat
		// after it (2 beats after creditsStart).
		if( CheckTrigger(creditsStart+(BEATTIME)+0.01f) )  {
			texts[0].SetActive(true);
		}
		if( CheckTrigger(creditsStart+(BEATTIME)+2.5548387f) )  {
			texts[1].SetActive(true);
		}
		if( CheckTrigger(creditsStart+(BEATTIME)+5.148387f) )  {
			texts[2].SetActive(true);
		}
		if( CheckTrigger(creditsStart+(BEATTIME)+(BEATTIME)) )  {
			texts[3].SetActive(true);
		}
		if( CheckTrigger(creditsStart+(BEATTIME)+10.296774f) )  {
			texts[4].SetActive(true);
		}
		
		if( CheckTrigger(creditsStart+11.741f) ) {
			// Five shakes at fixed offsets inside the credits, all with the same strength and
			// decay arguments.
			camera.Shake(0.75f, 0.9f);
		}
		if( CheckTrigger(creditsStart+14.410f) ) {
			camera.Shake(0.75f, 0.9f);
		}
		if( CheckTrigger(creditsStart+17.050f) ) {
			camera.Shake(0.75f, 0.9f);
		}
		if( CheckTrigger(creditsStart+19.669f) ) {
			camera.Shake(0.75f, 0.9f);
		}
		if( CheckTrigger(creditsStart+22.061f) ) {
			camera.Shake(0.75f, 0.9f);
		}
		
		// FINAL PART
		if( CheckTrigger(creditsStart+23.225803f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos31"));
			camera.moveMode = CameraMoveMode.MoveLocal;
			
			camera.lookMode = CameraLookMode.LookAtTarget;
			camera.target = GameObject.Find("CamTarget31").transform;
			
			camera.moveVelocity = new Vector3(150, -3, 0);
			camera.rotationSmoothing = 0.25f;
			camera.SnapToTarget();
		}
		
		// merkel
		if( CheckTrigger(creditsStart+30.96774f) ) {
			camera.Reset();
			camera.PositionLikeObject(GameObject.Find("CamPos32"));
			// Venus is moved to a fixed world position and its first child is scaled to 1.05 for
			// this shot.
			venus.transform.position = new Vector3(-1433, -997, -1735);
			venus.transform.GetChild(0).transform.localScale = new Vector3(1.05f, 1.05f, 1.05f);
			camera.moveMode = CameraMoveMode.MoveLocal;
			camera.moveVelocity = new Vector3(0, 0, -200);
		}
		
		
		// FINAL TEXT
		
		if( CheckTrigger(creditsStart+38.709675f) ) {
			// With the Fader below, FadeOut raises alpha from zero, so the final screen and its
			// text appear over 4 and 7.
			GameObject.Find("FinalScreen").guiTexture.enabled = true;
			GameObject.Find("FinalScreen").GetComponent<Fader>().FadeOut(4);
			
			GameObject.Find("FinalScreen_Text").guiTexture.enabled = true;
			GameObject.Find("FinalScreen_Text").GetComponent<Fader>().FadeOut(7);
		}
		
		// DO NICE PARTY TIME IN LAST 0.5 S
		if( CheckTrigger(creditsStart+46.451607f-0.5f) ) {
			// Fires 0.5 before the end cue at creditsStart + 46.451607 (6 beats, about 247.74).
			camera.DoPartyTime();
		}
		
		// END
		if( CheckTrigger(creditsStart+46.451607f) ) {
			// Quits after the last cue; the Escape check below can quit at any earlier frame.
			Application.Quit();
		}
		
		#region end this
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}	
		#endregion
	}
}
