// Stand-in for the Unity engine's scene: objects, their components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// False for null and for destroyed objects, as in the engine.
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		// Copies the object with its children and components; the copy starts active.
		public static Object Instantiate(Object original)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var copy = source.Copy(null);
			// Unity's copy keeps the original's active state; this stub always activates it, so an
			// inactive template gives an active copy.
			copy.SetActive(true);
			return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
		}

		// The object leaves the scene at the end of the frame.
		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }

		internal virtual void Remove() { destroyed = true; }

		// Active objects only; the array's runtime type is type[].
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Engine.Active<Component>().Where(type.IsInstanceOfType).ToArray();
			var result = (Object[])Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return result;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public void SetActive(bool value) { activeSelf = value; }

		// An active object by that name, or null.
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			// No Awake runs here, unlike Unity, which calls it during AddComponent; the engine
			// loop sends Awake just before Start on the next Step, and only if the behaviour is
			// enabled and active then.
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		internal GameObject Copy(Transform parent)
		{
			// The copy keeps the plain name, unlike Unity, which appends (Clone) to the top
			// object's name.
			var copy = new GameObject(name) { activeSelf = activeSelf };
			copy.transform.Attach(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (var component in components.Skip(1))
				copy.components.Add(component.CopyTo(copy));
			foreach (var child in transform.children)
				child.gameObject.Copy(copy.transform);
			return copy;
		}

		internal override void Remove()
		{
			destroyed = true;
			foreach (var component in components)
				component.destroyed = true;
			foreach (var child in transform.children.ToArray())
				child.gameObject.Remove();
			transform.Attach(null);
			Engine.objects.Remove(this);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

		// Over active objects, this one first, then its children depth first.
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			found.AddRange(t.gameObject.components.OfType<T>());
			foreach (var child in t.children)
				Collect(child, found);
		}

		internal virtual Component CopyTo(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}

		internal override void Remove()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Writes straight to the console, where Unity logs through Debug.Log.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }
	}

	public enum Space { World, Self }

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// Setting it keeps the world position and rotation.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Keeps world position and rotation but not scale: localScale is left unchanged,
				// whereas Unity also keeps the world scale.
				var p = position;
				var r = rotation;
				Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform newParent)
		{
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public Vector3 TransformPoint(Vector3 point)
		{
			var p = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
			return parent == null ? p : parent.TransformPoint(p);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			var p = Quaternion.Inverse(localRotation) * ((parent == null ? point : parent.InverseTransformPoint(point)) - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			if (relativeTo == Space.Self)
				localRotation = localRotation * Quaternion.Euler(eulers);
			else
				rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var forward = worldPosition - position;
			if (forward.magnitude > 0)
				rotation = Quaternion.LookRotation(forward, worldUp);
		}

		public void Translate(float x, float y, float z) { position += TransformDirection(new Vector3(x, y, z)); }
	}
}
