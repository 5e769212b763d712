// Stand-in for the Unity engine's components and assets. Nothing is drawn and no sound plays:
// they hold the values that the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Cubemap : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Color color = Color.white;
		public Texture mainTexture;

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }

		// 0 for a value never set, as for a shader property left at its default.
		public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out var value) ? value : 0; }

		internal Material Copy()
		{
			var copy = new Material { color = color, mainTexture = mainTexture };
			foreach (var pair in floats)
				copy.floats[pair.Key] = pair.Value;
			return copy;
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		// Handed out and taken in as copies.
		public Vector3[] vertices
		{
			get { return (Vector3[])points.Clone(); }
			set { points = (Vector3[])value.Clone(); }
		}

		// Normals and bounds serve only the renderer, which is not rebuilt.
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (MeshFilter)base.CopyTo(owner);
			copy.mesh = new Mesh { vertices = mesh.vertices };
			return copy;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };

		public Material material { get { return materials[0]; } }

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (Renderer)base.CopyTo(owner);
			copy.materials = materials.Select(m => m.Copy()).ToArray();
			return copy;
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class AudioSource : Behaviour
	{
		// Seconds of the clip played; the player loop advances it.
		public float time;
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public bool isPlaying { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var state))
					states[name] = state = new AnimationState();
				return state;
			}
		}

		public bool Play() { return isPlaying = true; }
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float drag;
		internal Vector3 velocity;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class Camera : Behaviour
	{
		// The renderer is not rebuilt: this draws nothing into the cubemap.
		public bool RenderToCubemap(Cubemap cubemap) { return false; }
	}

	public enum KeyCode { Escape = 27 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditModeAttribute : Attribute { }
}
