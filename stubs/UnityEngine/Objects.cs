// A plain stand-in of the Unity engine, not the engine itself: objects, components and transforms,
// with only the members that the game's scripts and the example's scenes call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// False for null and for a destroyed object, so `if(currentArrow)` asks whether it is alive.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>
		/// Copies a game object with its children and their components' field values, names the copy
		/// "name(Clone)", places it and puts it in the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Copy((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Awake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components)
			{
				if (component is Transform)
					continue;
				Component c = (Component)component.MemberwiseClone();
				c.gameObject = copy;
				if (c is MonoBehaviour b)
					b.awoken = b.started = false;
				copy.components.Add(c);
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>
		/// Removes a game object and its children at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// A new object enters the current scene.
		/// </summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		/// <summary>
		/// The components of the given type on this object and all below it.
		/// </summary>
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = components.FindAll(type.IsInstanceOfType);
			foreach (Transform child in transform.children)
				found.AddRange(child.gameObject.GetComponentsInChildren(type));
			return found.ToArray();
		}

		public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.FindAll(o => o.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
	}

	/// <summary>
	/// Position and rotation, kept relative to the parent: a child moves and turns with it.
	/// </summary>
	public sealed class Transform : Component
	{
		Vector3 localPos;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
			set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }

		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.FromToRotation(Vector3.forward, value); }
		}

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
			}
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	public sealed class Sprite : Object
	{
	}

	public sealed class Font : Object
	{
	}

	public sealed class AudioClip : Object
	{
	}

	public class Texture : Object
	{
	}

	public sealed class Texture2D : Texture
	{
		Color[] pixels;
		int width;

		public Texture2D(int width, int height)
		{
			this.width = width;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }

		/// <summary>
		/// Would upload the pixels to the graphics card; there is none.
		/// </summary>
		public void Apply() {}
	}

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	/// <summary>
	/// Plays nothing: each sound is printed as a line.
	/// </summary>
	public sealed class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) { Engine.Print("PlayOneShot " + (clip ? clip.name : "(none)")); }
	}

	/// <summary>
	/// An orthographic camera looking along +z, unturned.
	/// </summary>
	public sealed class Camera : Component
	{
		public float orthographicSize = 5;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// The first camera in the scene on an object tagged "MainCamera".
		/// </summary>
		public static Camera main
		{
			get
			{
				GameObject o = Engine.objects.Find(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>
		/// Screen pixels from the bottom left, z being the distance from the camera, to the world.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (point.x - Screen.width / 2f) * unitsPerPixel, c.y + (point.y - Screen.height / 2f) * unitsPerPixel, c.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 c = transform.position;
			return new Vector3((point.x - c.x) / unitsPerPixel + Screen.width / 2f, (point.y - c.y) / unitsPerPixel + Screen.height / 2f, point.z - c.z);
		}

		/// <summary>
		/// There is no renderer: the GUI is recorded each frame instead.
		/// </summary>
		public void Render() {}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print(message.ToString()); }
	}
}
