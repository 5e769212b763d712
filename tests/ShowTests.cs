/*
 * Builds the demo's scene components, advances Engine in simulated time and asserts on the state
 * they leave behind. xUnit creates a new instance for every test, so the constructor's
 * Engine.Reset gives each test an empty scene. The assembly attribute keeps tests from running
 * side by side. Run steps 1/60 s frames and FixedSteps steps 0.02 s. Curve builds a three-waypoint
 * Bezier for the camera and curve tests. PlayUntil advances the built show until its clock reaches
 * a time or the application asks to quit, and Near compares vectors by distance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, then the rules that the jobs rest on. Each steps the stand-in's player loop in
/// simulated time.
/// </summary>
public class ShowTests
{
	public ShowTests()
	{
		// Runs before every test, so objects made by an earlier test can't change the counts and
		// lookups asserted here.
		Engine.Reset();
	}

	static void Run(float seconds)
	{
		// The frame count is seconds × 60 compared as a float; Run(0.5f) takes frames 0 through
		// 29, 30 steps of 1/60 s.
		for (int frame = 0; frame < seconds * 60; frame++)
			Engine.Step(1 / 60f);
	}

	static void FixedSteps(int count)
	{
		// Each step advances 0.02 s, so FixedSteps(2) covers 0.04 s; several expected values below
		// are multiples of 0.02.
		for (int i = 0; i < count; i++)
			Engine.Step(0.02f);
	}

	static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
	{
		// The tolerance is a radius around the expected point, not a per-axis bound, and the
		// message prints both vectors on failure.
		Assert.True(Vector3.Distance(expected, actual) <= tolerance, $"expected {expected}, got {actual}");
	}

	/// <summary>
	/// A curve bending to the side and up, through waypoints 100 apart along z.
	/// </summary>
	static BezierCurveManager Curve()
	{
		// Waypoints sit at z 0, 100 and 200, with the middle one pushed to x 50 and y 10, so the
		// curve bends sideways and up.
		var curve = new GameObject("Curve").AddComponent<BezierCurveManager>();
		var positions = new[] { new Vector3(0, 0, 0), new Vector3(50, 10, 100), new Vector3(0, 0, 200) };
		foreach (var position in positions)
		{
			var waypoint = Child(curve.gameObject, "Waypoint");
			waypoint.AddComponent<BezierWaypoint>().transform.position = position;
			foreach (var side in new[] { BezierControlPointSide.Left, BezierControlPointSide.Right, BezierControlPointSide.Up })
			{
				var point = Child(waypoint, side.ToString()).AddComponent<BezierControlPoint>();
				point.side = side;
				// Left controls go 40 back along z, Right controls 40 ahead and Up controls one
				// unit above; for the middle waypoint that is (50,10,60), (50,10,140) and
				// (50,11,100).
				point.CurrentPosition = position + (side == BezierControlPointSide.Up ? Vector3.up : new Vector3(0, 0, side == BezierControlPointSide.Left ? -40 : 40));
			}
		}
		return curve;
	}

	static void PlayUntil(Demoscene show, float time)
	{
		// Checking quitRequested ends the loop if the show quits before the target time;
		// PlayUntil(show, 1000) depends on that to stop.
		while (show.currentTime < time && !Application.quitRequested)
			Engine.Step(1 / 60f);
	}

	[Fact]
	public void TheShowPlaysToItsEndAndQuits()
	{
		var show = ShowScene.Build().GetComponent<Demoscene>();

		PlayUntil(show, 150);
		// At show time 150 the scene holds 19 racers; by 175 none remain.
		Assert.Equal(19, Object.FindObjectsOfType(typeof(PathRacer)).Length);
		PlayUntil(show, 175);
		Assert.Empty(Object.FindObjectsOfType(typeof(PathRacer)));
		PlayUntil(show, 1000);

		Assert.True(Application.quitRequested);
		// Steps are whole frames, so the clock may pass the quit point 201.291 + 46.451607 =
		// 247.742607 by up to one frame, plus 0.001 of slack.
		Assert.InRange(show.currentTime, 201.291f + 46.451607f, 201.291f + 46.451607f + 1 / 60f + 0.001f);
		Assert.All(show.texts, text => Assert.True(text.activeSelf));
		Assert.True(show.camera.GetComponent<PartyTime>().enabled);
	}

	[Fact]
	public void TheCameraRidesTheCurveAndItsShakeFades()
	{
		var curve = Curve();
		var camera = new GameObject("Camera").AddComponent<DemoCamera>();
		camera.curve = curve;
		camera.moveMode = CameraMoveMode.FollowCurve;
		camera.lookMode = CameraLookMode.FollowCurveDirection;
		// positionOnCurve reads as side offset, up offset and distance along the curve, so the
		// expected spot is the baked point at 120 plus 2 × side plus 1 × up.
		camera.positionOnCurve = new Vector3(2, 1, 120);
		camera.SnapToTarget();

		var info = curve.GetBakedInfoAtDistanceInterpolated(120);
		Near(info.position + info.side * 2 + info.up, camera.transform.position);
		Near(info.direction, camera.transform.forward);
		Near(info.side, camera.transform.right);

		camera.Shake(1, 0.5f);
		FixedSteps(2);
		// The expected 0.25 equals 1 × 0.5 × 0.5, the start shake halved once in each of the two
		// fixed steps.
		Assert.Equal(0.25f, camera.cameraShake);

		// MoveLocal speeds up along the camera's own forward, here world x.
		var turned = new GameObject("Turned").AddComponent<DemoCamera>();
		// A 90° yaw turns the camera's forward to world +x, so local acceleration along z must
		// move it along x.
		turned.transform.rotation = Quaternion.Euler(0, 90, 0);
		turned.moveMode = CameraMoveMode.MoveLocal;
		turned.moveAccel = new Vector3(0, 0, 100);
		turned.moveSmoothing = 1;
		FixedSteps(1);
		// The expected 0.04 equals 100 × 0.02 × 0.02: one step of acceleration, then one step of
		// movement.
		Near(new Vector3(0.04f, 0, 0), turned.transform.position, 0.0001f);
	}

	[Fact]
	public void TheCurveIsBakedByDistanceAlongIt()
	{
		var curve = Curve();
		var bezier = curve.GetBezier();
		Near(new Vector3(0, 0, 0), curve.GetPositionAtTime(0));
		// Time 0.5 lands exactly on the middle waypoint, so time is split evenly between the two
		// segments.
		Near(new Vector3(50, 10, 100), curve.GetPositionAtTime(0.5f));

		// Walk the curve in fine steps of time, measuring its length.
		float walked = 0, at100 = -1;
		var previous = curve.GetPositionAtTime(0);
		Vector3 point100 = previous;
		// A hundred thousand small chords approximate the arc length; the first point at or past
		// 100 walked units becomes the reference for the bake at distance 100.
		for (int i = 1; i <= 100000; i++)
		{
			var point = curve.GetPositionAtTime(i / 100000f);
			walked += Vector3.Distance(previous, point);
			if (walked >= 100 && at100 < 0)
			{
				at100 = walked;
				point100 = point;
			}
			previous = point;
		}
		// The baked total length has to agree with the walked length to within 0.1.
		Assert.InRange(bezier.MaxDistance, walked - 0.1f, walked + 0.1f);
		Near(point100, curve.GetBakedInfoAtDistance(100).position, 0.1f);
		Near(point100, curve.GetPositionAtDistance(100, 0), 0.1f);

		var sample = curve.GetBakedInfoAtDistance(100);
		var next = curve.GetBakedInfoAtDistance(101);
		// The sample's direction must match the chord to the sample one unit on; the three axes
		// must be unit length and orthogonal, with side = up × direction.
		Near((next.position - sample.position).normalized, sample.direction, 0.05f);
		foreach (var axis in new[] { sample.direction, sample.up, sample.side })
			Assert.InRange(axis.magnitude, 0.999f, 1.001f);
		Assert.InRange(Vector3.Dot(sample.direction, sample.up), -0.001f, 0.001f);
		Assert.InRange(Vector3.Dot(sample.direction, sample.side), -0.001f, 0.001f);
		Near(Vector3.Cross(sample.up, sample.direction), sample.side);
		Assert.True(sample.up.y > 0.9f, "up leans to the waypoints' up vectors");

		// The expected blend, 0.75 of the sample at 100 and 0.25 of the one at 101, implies that
		// interpolation works between whole-unit samples.
		Near(sample.position * 0.75f + next.position * 0.25f, curve.GetBakedInfoAtDistanceInterpolated(100.25f).position);
		// Distances below zero or past MaxDistance are expected to clamp to the curve's ends; the
		// far end allows a one-unit tolerance.
		Near(curve.GetPositionAtTime(0), curve.GetBakedInfoAtDistanceInterpolated(-10).position);
		Near(curve.GetPositionAtTime(1), curve.GetBakedInfoAtDistanceInterpolated(bezier.MaxDistance + 10).position, 1);
	}

	[Fact]
	public void TheRoadIsLaidOnTheCurveSlicedAndDestroyed()
	{
		var road = ShowScene.Build().GetComponent<Demoscene>().raceTrackRoadManager;
		// The first frame runs with cutOffDist 300 and later steps with 400; the slice checks
		// below expect both values on different pieces.
		road.cutOffDist = 300;
		Engine.Step(1 / 60f);
		road.cutOffDist = 400;
		FixedSteps(2);

		var pieces = Object.FindObjectsOfType(typeof(PathFollow)).Cast<PathFollow>().Where(p => p.curve == road.curve).ToList();
		float maxDistance = road.curve.GetBezier().MaxDistance;
		// Road pieces are expected every 17 units from 0, stopping before a piece would start
		// within 17 of the end, e.g. 0, 17, …, 340, ….
		Assert.Equal(Enumerable.Range(0, 1000).Select(i => i * 17f).TakeWhile(d => d < maxDistance - 17), pieces.Select(p => p.addedDist));

		var strip = road.spawnPrefab.GetComponent<MeshFilter>().mesh.vertices;
		// 340 is the twentieth piece offset (20 × 17), so it is one of the laid pieces.
		foreach (var piece in pieces.Where(p => p.addedDist == 340))
		{
			var bent = piece.GetComponent<MeshFilter>().mesh.vertices;
			for (int i = 0; i < strip.Length; i++)
			{
				var info = road.curve.GetBakedInfoAtDistanceInterpolated(strip[i].z + 340);
				// Each strip vertex is bent onto the curve: its z plus the piece offset gives the
				// distance, x goes along side and y along up.
				Near(info.position + info.side * strip[i].x + info.up * strip[i].y, bent[i]);
			}
		}
		foreach (var piece in pieces)
		{
			// Pieces starting strictly between 150 and 650 carry slice 400 and the rest carry 300;
			// only pieces at 600 or below render.
			Assert.Equal(piece.addedDist > 150 && piece.addedDist < 650 ? 400 : 300, piece.renderer.materials[1].GetFloat("_SliceAmount"));
			Assert.Equal(piece.addedDist <= 600, piece.renderer.enabled);
		}

		// Cars are spawned first so that DestroyAll also has racers to remove.
		road.SpawnCars(0);
		road.DestroyAll();
		Engine.Step(1 / 60f);
		// After one more frame the manager itself compares false as a destroyed Unity object, and
		// its pieces and racers are gone.
		Assert.False(road);
		Assert.DoesNotContain(Object.FindObjectsOfType(typeof(PathFollow)).Cast<PathFollow>(), p => p.curve == road.curve);
		Assert.Empty(Object.FindObjectsOfType(typeof(PathRacer)));
	}

	[Fact]
	public void TheCarsRaceForwardWithinTheTrack()
	{
		var road = ShowScene.Build().GetComponent<Demoscene>().raceTrackRoadManager;
		road.SpawnCars(45);
		var cars = Enumerable.Range(0, 19).Select(road.GetCar).ToList();
		for (int i = 0; i < cars.Count; i++)
			Assert.Equal(new Vector3(i % 3 * 2.75f - 2.75f, 0, 51 - i / 3 * 3.5f), cars[i].positionInTrack);

		Run(5);
		foreach (var car in cars)
		{
			// After 5 s every car stays between 150 and 300 along the track and within ±3.05
			// sideways, and sits on the baked frame at its distance.
			Assert.InRange(car.positionInTrack.z, 150, 300);
			Assert.InRange(car.positionInTrack.x, -3.05f, 3.05f);
			var info = road.curve.GetBakedInfoAtDistanceInterpolated(car.positionInTrack.z);
			Near(info.position + info.side * car.positionInTrack.x, car.transform.position);
		}
		Assert.Same(cars.OrderBy(c => c.positionInTrack.z).Last().transform, road.GetFrontCar());
		Assert.Same(cars.OrderBy(c => c.positionInTrack.z).First().transform, road.GetBackCar());

		var before = cars.Select(c => c.positionInTrack.z).ToList();
		float cutOff = road.cutOffDist;
		// Skip must move every car and the cut-off distance forward by the same 125.
		road.Skip(125);
		Assert.Equal(before.Select(z => z + 125), cars.Select(c => c.positionInTrack.z));
		Assert.Equal(cutOff + 125, road.cutOffDist);
	}

	[Fact]
	public void FadersTakeTheAlphaOverTheirTime()
	{
		var faded = new GameObject("Faded");
		var fader = faded.AddComponent<Fader>();
		var renderer = faded.AddComponent<Renderer>();
		var gui = faded.AddComponent<GUITexture>();
		var mirror = new GameObject("Mirror");
		var spiegel = mirror.AddComponent<SpiegelFade>();
		mirror.AddComponent<Renderer>();
		// A zero-length step advances no time before the fades begin.
		Engine.Step(0);

		fader.FadeIn(1);
		Run(0.5f);
		// Halfway through FadeIn the renderer's alpha is about 0.5 and the GUITexture's about
		// 0.25. FadeIn ends with the renderer at 0, and FadeOut ends with it at 1 and the GUI at
		// 0.5, half the renderer's value.
		Assert.InRange(renderer.material.color.a, 0.48f, 0.52f);
		Assert.InRange(gui.color.a, 0.24f, 0.26f);
		Run(0.6f);
		Assert.Equal(0, renderer.material.color.a);
		fader.FadeOut(1);
		Run(1.1f);
		Assert.Equal(1, renderer.material.color.a);
		Assert.Equal(0.5f, gui.color.a);

		Assert.Equal(0, mirror.renderer.material.GetFloat("_FadeParam"));
		spiegel.FadeIn();
		FixedSteps(2);
		Assert.True(mirror.renderer.material.GetFloat("_FadeParam") > 0);

		// The show fades the cannon's ring in as it starts.
		ShowScene.Build();
		Run(0.2f);
		Assert.Equal(0, GameObject.Find("revisionOuterRing").renderer.material.color.a);
	}

	[Fact]
	public void LightsFollowTheBeat()
	{
		var music = new GameObject("_MAINOBJECT").AddComponent<AudioSource>();
		var lamp = new GameObject("Lamp");
		lamp.AddComponent<TimedLight>().toggleOffBeat = 2;
		var beatLight = Child(lamp, "Bulb").AddComponent<Light>();
		var strobe = new GameObject("Strobe");
		strobe.AddComponent<CreditsStrobe>();
		var flash = strobe.AddComponent<Light>();

		Engine.Step(0.01f);
		// With toggleOffBeat 2 the bulb is on at music time 0, off at 0.5 and on again at 1.
		Assert.True(beatLight.enabled);
		music.time = 0.5f;
		Engine.Step(0.01f);
		Assert.False(beatLight.enabled);
		Assert.Equal(7.6f, flash.intensity, 3);
		Engine.Step(0.01f);
		// The strobe drops from 7.6 to 7.22 in one frame, a factor of 0.95.
		Assert.Equal(7.22f, flash.intensity, 3);
		music.time = 1;
		Engine.Step(0.01f);
		Assert.True(beatLight.enabled);

		var fire = new GameObject("Campfire");
		fire.AddComponent<garnefen_campfire>();
		var flame = fire.AddComponent<Light>();
		FixedSteps(6);
		float held = flame.intensity;
		// After six fixed steps the campfire's intensity lies in 0.6 to 2, and five more steps
		// must leave it unchanged.
		Assert.InRange(held, 0.6f, 2);
		FixedSteps(5);
		Assert.Equal(held, flame.intensity);
	}

	[Fact]
	public void PropsMove()
	{
		var rotator = new GameObject("Venus").AddComponent<Rotator>();
		rotator.rotationSpeed = new Vector3(0, 100, 0);
		rotator.rotationFrictionMultiplier = 0.5f;
		var logo = new GameObject("Logo");
		logo.transform.rotation = Quaternion.Euler(0, 90, 0);
		var easing = logo.AddComponent<Rotator2>();
		new GameObject("hoer_center").transform.position = new Vector3(10, 0, 0);
		var looking = new GameObject("Looking").AddComponent<garnefen_camera>();
		var satellite = new GameObject("Sputnik").AddComponent<sputnik>();
		var ufo = new GameObject("Ufo").AddComponent<respect_ufomove>();
		var follower = new GameObject("Follower").AddComponent<ParentMeToSomething>();
		follower.parentTransform = satellite.transform;

		FixedSteps(1);
		easing.targetRotation = Quaternion.identity;
		FixedSteps(1);

		// The spin speed halves each fixed step, 100 → 50 → 25; at 0.02 s per step that turns 1 +
		// 0.5 = 1.5° toward +x.
		Assert.Equal(25, rotator.rotationSpeed.y);
		Assert.InRange(Vector3.Angle(new Vector3(0, 0, 1), rotator.transform.forward), 1.49f, 1.51f);
		Assert.True(rotator.transform.forward.x > 0);
		// The logo starts 90° off and eases only partway, ending about 83.25° from z after one
		// step toward identity.
		Assert.InRange(Vector3.Angle(new Vector3(0, 0, 1), logo.transform.forward), 83.2f, 83.3f);
		Assert.InRange(Vector3.Angle(new Vector3(1, 0, 0), looking.transform.forward), 44.0f, 44.2f);
		Near(new Vector3(0, 0.12f, 0), satellite.transform.position, 0.0001f);
		Near(new Vector3(-0.04f, 0, 0), ufo.transform.position, 0.0001f);
		// A zero tolerance demands the follower sit exactly on the satellite's position.
		Near(satellite.transform.position, follower.transform.position, 0);
	}

	[Fact]
	public void SceneHelpersDoTheirPart()
	{
		var node = new GameObject("Nullnode");
		node.AddComponent<Nullnode>();
		var own = node.AddComponent<Renderer>();
		var shown = Child(node, "Shown").AddComponent<Renderer>();
		var inactive = Child(node, "Inactive");
		var kept = inactive.AddComponent<Renderer>();
		inactive.SetActive(false);

		var textures = new[] { new Texture(), new Texture() };
		var vehicles = new GameObject("Vehicles");
		vehicles.AddComponent<RandomVehicleTex>().f1Textures = textures;
		var f1 = Child(Child(vehicles, "F1_red"), "Body").AddComponent<Renderer>();
		var truck = Child(Child(vehicles, "Truck"), "Body").AddComponent<Renderer>();
		f1.materials = new[] { new Material(), new Material() };
		truck.materials = new[] { new Material(), new Material() };

		var dancer = new GameObject("Dancer");
		var dance = dancer.AddComponent<Animation>();
		dancer.AddComponent<DancingVehicle>();
		var tower = new GameObject("Tower");
		var towerAnimation = tower.AddComponent<Animation>();

		var twisted = new GameObject("Twisted");
		twisted.AddComponent<MeshFilter>().mesh.vertices = new[] { new Vector3(1, 1, 0) };
		twisted.AddComponent<GeometryTest>();
		var cubemap = new GameObject("Cubemap");
		cubemap.transform.position = new Vector3(5, 0, 0);
		cubemap.AddComponent<RealtimeCubemap>();

		Engine.Step(1 / 60f);
		tower.AddComponent<TowerAnim>().StartAnimation();

		// Nullnode disables renderers on its own object and its active children; the renderer
		// under the inactive child stays enabled.
		Assert.False(own.enabled);
		Assert.False(shown.enabled);
		Assert.True(kept.enabled);
		// Only the object named as an F1 gets one of the given textures on its second material;
		// the truck's stays null.
		Assert.Contains(f1.materials[1].mainTexture, textures);
		Assert.Null(truck.materials[1].mainTexture);
		Assert.Equal(0.96774f, dance["Take 001"].speed);
		Assert.True(towerAnimation.isPlaying);
		// The vertex (1,1,0) is expected to end up rotated by 1 radian about y, matching its
		// height of 1.
		Near(new Vector3(Mathf.Cos(1), 1, Mathf.Sin(1)), twisted.GetComponent<MeshFilter>().mesh.vertices[0], 0.0001f);
		// RealtimeCubemap must be the only source of a camera: one disabled camera, parented to it
		// and placed at its position.
		var cubeCamera = (Camera)Assert.Single(Object.FindObjectsOfType(typeof(Camera)));
		Assert.Same(cubemap.transform, cubeCamera.transform.parent);
		Near(cubemap.transform.position, cubeCamera.transform.position);
		Assert.False(cubeCamera.enabled);
	}

	[Fact]
	public void CheckTriggerFiresOnceATimeAndNeverBeforeIt()
	{
		var main = new GameObject("_MAINOBJECT");
		var music = main.AddComponent<AudioSource>();
		var events = main.AddComponent<TimedEvents>();

		music.time = 1.9f;
		events.UpdateTimer();
		// At music time 1.9 the trigger at 2 has not come yet. At 2.5 it fires once and then stays
		// spent, while a slightly different time counts as a separate trigger.
		Assert.False(events.CheckTrigger(2));
		music.time = 2.5f;
		events.UpdateTimer();
		Assert.True(events.CheckTrigger(2));
		Assert.False(events.CheckTrigger(2));
		Assert.True(events.CheckTrigger(2.00001f));
	}

	[Fact]
	public void CameraResetKeepsTargetCurveShakeAndLights()
	{
		var camera = new GameObject("Camera").AddComponent<DemoCamera>();
		var target = new GameObject("Target").transform;
		var curve = Curve();
		var light = new GameObject("Light").AddComponent<Light>();
		camera.target = target;
		camera.curve = curve;
		camera.mainLight = camera.bottomLight = light;
		camera.Shake(0.5f, 0.9f);
		camera.moveMode = CameraMoveMode.FollowCurve;
		camera.lookMode = CameraLookMode.LookAtTarget;
		camera.velocityOnCurve = new Vector3(0, 0, 5);
		camera.moveSmoothing = 1;

		// Reset must keep the target, curve, lights and shake settings, but return the modes, the
		// curve velocity and the smoothing (0.1) to their start values.
		camera.Reset();

		Assert.Same(target, camera.target);
		Assert.Same(curve, camera.curve);
		Assert.Same(light, camera.mainLight);
		Assert.Same(light, camera.bottomLight);
		Assert.Equal(0.5f, camera.cameraShake);
		Assert.Equal(0.9f, camera.cameraShakeFade);
		Assert.Equal(CameraMoveMode.Move, camera.moveMode);
		Assert.Equal(CameraLookMode.RotateWorld, camera.lookMode);
		Assert.Equal(Vector3.zero, camera.velocityOnCurve);
		Assert.Equal(0.1f, camera.moveSmoothing);
	}

	[Fact]
	public void BumpsNeverLiftACarOffTheTrack()
	{
		var road = ShowScene.Build().GetComponent<Demoscene>().raceTrackRoadManager;
		road.numCars = 2;
		road.SpawnCars(45);
		// Lifting the second car to y = 1 shows that half a second of racing changes neither car's
		// height.
		road.GetCar(1).positionInTrack.y = 1;

		Run(0.5f);

		Assert.Equal(0, road.GetCar(0).positionInTrack.y);
		Assert.Equal(1, road.GetCar(1).positionInTrack.y);
	}
}
