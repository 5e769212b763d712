/*
 * Creates the objects the show's scripts expect, each registered with the engine by its
 * constructor: a main object with the music and the Demoscene, the camera with its effects and
 * lights, two roads laid from waypoints, inactive templates for the road piece and the race car,
 * and named fader and camera-spot objects. Build stores some of them straight into Demoscene's
 * fields; the rest carry only a name and components. Calling Build again adds a second object of
 * every name, and GameObject.Find returns the first one built.
 */
using UnityEngine;

/// <summary>
/// The placeholder scene that the show's code names, built in code: empty objects, plain meshes and
/// empty textures where the real scene has its art.
/// </summary>
public static class ShowScene
{
	/// <summary>
	/// Builds the scene and returns _MAINOBJECT, which holds the music and the Demoscene.
	/// </summary>
	public static GameObject Build()
	{
		var main = new GameObject("_MAINOBJECT");
		// The engine loop adds each frame's delta to this source's time while the object is
		// active, which makes it the clock the player prints.
		main.AddComponent<AudioSource>();
		var show = main.AddComponent<Demoscene>();

		var camera = new GameObject("Camera");
		show.camera = camera.AddComponent<DemoCamera>();
		camera.AddComponent<GlowEffect>();
		camera.AddComponent<Bloom>();
		// Disabled, so the engine sends it neither Awake nor Start until something enables it.
		camera.AddComponent<PartyTime>().enabled = false;
		show.camera.mainLight = new GameObject("MainLight").AddComponent<Light>();
		show.camera.bottomLight = new GameObject("BottomLight").AddComponent<Light>();

		var roadPiece = new GameObject("RoadPiece");
		// Eighteen pairs of vertices at x = -3 and 3 for z = 0 to 17, giving a strip six wide and
		// seventeen long.
		var strip = new Vector3[36];
		for (int z = 0; z < 18; z++)
		{
			strip[2 * z] = new Vector3(-3, 0, z);
			strip[2 * z + 1] = new Vector3(3, 0, z);
		}
		roadPiece.AddComponent<MeshFilter>().mesh.vertices = strip;
		TwoMaterials(roadPiece);
		roadPiece.AddComponent<PathFollow>();
		// An inactive template: the engine loop and GameObject.Find skip it, and Instantiate makes
		// active copies of it.
		roadPiece.SetActive(false);

		var car = new GameObject("RaceCar");
		car.AddComponent<PathRacer>().allTextures = new[] { new Texture(), new Texture(), new Texture(), new Texture() };
		TwoMaterials(Child("Body", car));
		car.SetActive(false);

		show.trackIntroRoadManager = Road("TrackIntro", 9, new Vector3(0, 0, 0), roadPiece, car);
		show.raceTrackRoadManager = Road("RaceTrack", 8, new Vector3(5000, 0, 0), roadPiece, car);
		show.raceTrackRoadManager.numCars = 19;

		show.venus = new GameObject("Venus").AddComponent<Rotator>();
		var mirror = Child("VenusMirror", show.venus.gameObject);
		mirror.AddComponent<SpiegelFade>();
		mirror.AddComponent<Renderer>();
		show.apache = new GameObject("Apache");
		var cannon = new GameObject("VenusCannon");
		cannon.AddComponent<Animation>();
		show.venusCannon = cannon.AddComponent<TowerAnim>();
		show.blob = new GameObject("Blob");
		// Kinematic, so the fixed step adds no gravity or drag to it.
		show.blob.AddComponent<Rigidbody>().isKinematic = true;
		show.texts = new GameObject[5];
		for (int i = 0; i < show.texts.Length; i++)
		{
			show.texts[i] = new GameObject("Text" + i);
			show.texts[i].SetActive(false);
		}

		show.part_Shoutouts = new GameObject("part_Shoutouts");
		foreach (var name in new[] { "shoutout_reclame_asd", "shoutout_reclame_knoeki", "shoutout_reclame_HBC" })
		{
			var logo = Child(name, show.part_Shoutouts);
			logo.transform.rotation = Quaternion.Euler(0, 90, 0);
			logo.AddComponent<Rotator2>();
		}
		show.part_IntroTerrain = new GameObject("part_IntroTerrain");
		show.part_Credits = new GameObject("part_Credits");
		Child("CreditsTerrain", show.part_Credits).AddComponent<Renderer>().enabled = false;

		foreach (var name in new[] { "revisionOuterRing", "ballHole" })
		{
			var faded = new GameObject(name);
			faded.AddComponent<CannonFader>();
			faded.AddComponent<Renderer>();
		}
		foreach (var name in new[] { "BGPlane", "IntroLogo" })
		{
			var faded = new GameObject(name);
			faded.AddComponent<Fader>();
			faded.AddComponent<Renderer>();
		}
		foreach (var name in new[] { "FinalScreen", "FinalScreen_Text" })
		{
			var faded = new GameObject(name);
			faded.AddComponent<Fader>();
			faded.AddComponent<GUITexture>().enabled = false;
		}

		for (int i = 1; i <= 33; i++)
		{
			Spot("CamPos" + i, i);
		}
		Spot("CamTarget7", 40);
		Spot("CamTarget31", 50);
		return main;
	}

	/// <summary>
	/// The parent setter keeps world position and a new object starts at the origin, so the child
	/// stays at the world origin; under an unrotated parent at (5000, 0, 0) its local position
	/// becomes (-5000, 0, 0).
	/// </summary>
	static GameObject Child(string name, GameObject parent)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static void TwoMaterials(GameObject target)
	{
		target.AddComponent<Renderer>().materials = new[] { new Material(), new Material() };
	}

	static void Spot(string name, int i)
	{
		var spot = new GameObject(name).transform;
		// Camera spots spread out by index: i = 1 gives (-840, 27, 655), and i = 40 for CamTarget7
		// gives (1500, 300, -1100).
		spot.position = new Vector3(i * 60 - 900, 20 + i * 7, 700 - i * 45);
		// i % 4 * 5 groups as (i % 4) * 5, so the pitch is only ever 5, 10, 15 or 20 degrees.
		spot.rotation = Quaternion.Euler(5 + i % 4 * 5, i * 37, 0);
	}

	/// <summary>
	/// A road whose waypoints lie 400 apart, winding from side to side, with a GeometryPathSpawner
	/// laying it from the given pieces.
	/// </summary>
	static GeometryPathSpawner Road(string name, int waypoints, Vector3 start, GameObject piece, GameObject car)
	{
		var road = new GameObject(name);
		var spawner = road.AddComponent<GeometryPathSpawner>();
		// The curve bakes from the active BezierWaypoint children below, in the order they are
		// created here.
		spawner.curve = road.AddComponent<BezierCurveManager>();
		spawner.spawnPrefab = piece.transform;
		spawner.racePrefab = car.transform;
		for (int i = 0; i < waypoints; i++)
		{
			var waypoint = Child("Waypoint" + i, road);
			waypoint.AddComponent<BezierWaypoint>();
			// Waypoint i lies 400·i along z from start, swaying by sin(i)·120 in x and
			// cos(0.7i)·20 in y; waypoint 1 of TrackIntro is at about (101, 15.3, 400).
			waypoint.transform.position = start + new Vector3(Mathf.Sin(i) * 120, Mathf.Cos(i * 0.7f) * 20, i * 400);
			ControlPoint(waypoint, BezierControlPointSide.Left, new Vector3(0, 0, -130));
			ControlPoint(waypoint, BezierControlPointSide.Right, new Vector3(0, 0, 130));
			// The Up point sits 10 above, leaning sin(i)·3 in x, and sets the waypoint's up
			// vector; for i = 0 it points straight up.
			ControlPoint(waypoint, BezierControlPointSide.Up, new Vector3(Mathf.Sin(i) * 3, 10, 0));
		}
		return spawner;
	}

	static void ControlPoint(GameObject waypoint, BezierControlPointSide side, Vector3 offset)
	{
		var point = Child(side.ToString(), waypoint).AddComponent<BezierControlPoint>();
		point.side = side;
		point.CurrentPosition = waypoint.transform.position + offset;
	}
}
