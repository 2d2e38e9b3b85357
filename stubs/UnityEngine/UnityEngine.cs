// Plain stand-in for the Unity engine (the host program): only the members that src/ calls, with
// Unity's order of Awake, Start and deferred Destroy, and a Host class that runs a frame.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4 (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public static class Mathf {
		public static int Min (int a, int b) { return Math.Min (a, b); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.Error.WriteLine (message); }
	}

	public class Object {
		public string name;

		/// <summary>Clones the object tree of the given transform; returns the clone's transform.</summary>
		public static Object Instantiate (Object original) {
			// Only a Transform can be passed here, and any other Object fails the cast; Unity
			// clones any Object.
			return ((Transform)original).gameObject.Clone ().transform;
		}

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy (Object obj) {
			Host.destroyed.Add (obj);
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform> ();
			Host.roots.Add (transform);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Awake waits for SetActive or the next RunFrame here, while Unity calls it during
		/// AddComponent on an active object.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component component in components)
				if (component is T)
					return (T)component;
			return null;
		}

		/// <summary>Becoming active in the hierarchy wakes the components that have not had Awake.</summary>
		public void SetActive (bool value) {
			// Nothing is sent on a change here, while Unity sends OnEnable and OnDisable.
			activeSelf = value;
			if (activeInHierarchy)
				Awaken ();
		}

		internal void Awaken () {
			foreach (Component component in components.ToArray ()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && !behaviour.awoken && activeSelf) {
					behaviour.awoken = true;
					behaviour.Call ("Awake", null);
				}
			}
			foreach (Transform child in transform.children.ToArray ())
				if (child.gameObject.activeSelf)
					child.gameObject.Awaken ();
		}

		internal GameObject Clone () {
			GameObject copy = new GameObject (name);
			copy.activeSelf = activeSelf;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			foreach (Component component in components)
				if (!(component is Transform))
					copy.components.Add (component.CopyTo (copy));
			foreach (Transform child in transform.children)
				child.gameObject.Clone ().transform.parent = copy.transform;
			return copy;
		}

		public void SendMessage (string methodName, SendMessageOptions options) {
			SendMessage (methodName, null, options);
		}

		/// <summary>Calls the named method, of any visibility, on each MonoBehaviour of this object.</summary>
		public void SendMessage (string methodName, object value, SendMessageOptions options) {
			bool received = false;
			foreach (Component component in components.ToArray ()) {
				MonoBehaviour behaviour = component as MonoBehaviour;
				if (behaviour != null && behaviour.Call (methodName, value))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>Finds an active object by name, or by a path that starts at a root.</summary>
		public static GameObject Find (string name) {
			foreach (Transform root in Host.roots) {
				Transform found = null;
				if (name.Contains ("/")) {
					string[] parts = name.Split (new[] { '/' }, 2);
					if (root.gameObject.name == parts[0])
						found = root.Find (parts[1]);
				} else {
					found = root.FindActive (name);
				}
				if (found != null && found.gameObject.activeInHierarchy)
					return found.gameObject;
			}
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner) {
			// MemberwiseClone leaves fields as they were, so a field pointing into the original
			// tree still points there. Unity's Instantiate redirects such references to the
			// clone's own objects.
			Component copy = (Component)MemberwiseClone ();
			copy.gameObject = owner;
			MonoBehaviour behaviour = copy as MonoBehaviour;
			if (behaviour != null)
				behaviour.awoken = behaviour.started = false;
			return copy;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform> ();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				Detach ();
				parentTransform = value;
				(value == null ? Host.roots : value.children).Add (this);
			}
		}

		internal void Detach () {
			(parentTransform == null ? Host.roots : parentTransform.children).Remove (this);
			parentTransform = null;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index) {
			return children[index];
		}

		public void DetachChildren () {
			foreach (Transform child in children.ToArray ())
				child.parent = null;
		}

		/// <summary>Finds a child by name or by a path of names, active or not.</summary>
		public Transform Find (string path) {
			Transform current = this;
			foreach (string part in path.Split ('/')) {
				current = current.children.Find (child => child.gameObject.name == part);
				if (current == null)
					return null;
			}
			return current;
		}

		internal Transform FindActive (string name) {
			if (!gameObject.activeSelf)
				return null;
			if (gameObject.name == name)
				return this;
			foreach (Transform child in children) {
				Transform found = child.FindActive (name);
				if (found != null)
					return found;
			}
			return null;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;

		internal bool Call (string methodName, object value) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			method.Invoke (this, method.GetParameters ().Length == 0 ? null : new[] { value ?? Type.Missing });
			return true;
		}
	}

	/// <summary>The host's side: the scene's roots, the frame, and emptying the scene.</summary>
	public static class Host {
		public static readonly List<Transform> roots = new List<Transform> ();
		internal static readonly List<Object> destroyed = new List<Object> ();

		/// <summary>Awake, then Start, for each active component that has not had them; then the Destroys.</summary>
		public static void RunFrame () {
			// A frame here sends no Update or LateUpdate, unlike Unity.
			foreach (Transform root in roots.ToArray ())
				if (root.gameObject.activeSelf)
					root.gameObject.Awaken ();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
			foreach (Transform root in roots.ToArray ())
				Collect (root, behaviours);
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					behaviour.Call ("Start", null);
				}
			}
			foreach (Object obj in destroyed.ToArray ()) {
				Component component = obj as Component;
				if (component != null)
					component.gameObject.components.Remove (component);
				else
					((GameObject)obj).transform.Detach ();
			}
			destroyed.Clear ();
		}

		private static void Collect (Transform transform, List<MonoBehaviour> behaviours) {
			if (!transform.gameObject.activeSelf)
				return;
			foreach (Component component in transform.gameObject.components)
				if (component is MonoBehaviour)
					behaviours.Add ((MonoBehaviour)component);
			foreach (Transform child in transform.children)
				Collect (child, behaviours);
		}

		public static void Clear () {
			roots.Clear ();
			destroyed.Clear ();
		}
	}
}
