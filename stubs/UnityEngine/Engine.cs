// Stand-in for the Unity engine's player: its clock, input, gravity and the loop that sends the
// scripts their messages. The host (the example, or a test) calls Engine.Step once a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float fixedDeltaTime = 0.02f;
		internal static float frameTime;
		internal static bool inFixedStep;

		// Inside FixedUpdate, the fixed step.
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameTime; } }

		// Seconds since the start.
		public static float time { get; internal set; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static float horizontal;

		// True only in the frame that the key went down.
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		public static float GetAxis(string axisName) { return axisName == "Horizontal" ? horizontal : 0; }

		// The host's part: what the user did before the next frame.
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void SetHorizontal(float value) { horizontal = Math.Clamp(value, -1f, 1f); }

		internal static void EndFrame()
		{
			keysDown.Clear();
			horizontal = 0;
		}
	}

	public static class Application
	{
		// Read by the host, which stops the player.
		public static bool quitRequested { get; internal set; }

		public static void Quit() { quitRequested = true; }
	}

	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static float unsteppedTime;

		// Empties the scene and sets the clock, gravity, input and the quit mark back.
		public static void Reset()
		{
			objects.Clear();
			doomed.Clear();
			started.Clear();
			unsteppedTime = Time.time = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			Application.quitRequested = false;
			Input.EndFrame();
		}

		// One frame: Awake and Start, the fixed steps with physics, Update, the music, then the
		// destroyed objects leave.
		public static void Step(float deltaTime)
		{
			Time.frameTime = deltaTime;
			Time.time += deltaTime;
			foreach (var behaviour in Active<MonoBehaviour>().Where(b => b.enabled && started.Add(b)))
			{
				Send(behaviour, "Awake");
				Send(behaviour, "Start");
			}

			unsteppedTime += deltaTime;
			Time.inFixedStep = true;
			while (unsteppedTime >= Time.fixedDeltaTime)
			{
				unsteppedTime -= Time.fixedDeltaTime;
				Send("FixedUpdate");
				foreach (var body in Active<Rigidbody>().Where(b => !b.isKinematic))
				{
					body.velocity += Physics.gravity * Time.fixedDeltaTime;
					body.velocity *= Math.Max(0, 1 - body.drag * Time.fixedDeltaTime);
					body.transform.position += body.velocity * Time.fixedDeltaTime;
				}
			}
			Time.inFixedStep = false;

			Send("Update");
			foreach (var audio in Active<AudioSource>())
				audio.time += deltaTime;

			foreach (var obj in doomed.ToArray())
				obj.Remove();
			doomed.Clear();
			Input.EndFrame();
		}

		internal static List<T> Active<T>()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToList();
		}

		// To started behaviours that are still enabled and active when their turn comes.
		static void Send(string message)
		{
			foreach (var behaviour in Active<MonoBehaviour>().Where(started.Contains))
				if (behaviour.enabled && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
					Send(behaviour, message);
		}

		// The message is the most derived method by that name, private ones included.
		static void Send(MonoBehaviour behaviour, string message)
		{
			var key = (behaviour.GetType(), message);
			if (!messages.TryGetValue(key, out var method))
			{
				var flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				for (var type = key.Item1; method == null && type != typeof(MonoBehaviour); type = type.BaseType)
					method = type.GetMethod(message, flags, null, Type.EmptyTypes, null);
				messages[key] = method;
			}
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}
}
