// Stands in for the Unity engine: its object model (objects, components, the scene) and the frame
// loop that calls the scripts. Not Unity: only the members that src/ and the example call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal GameObject owner;

		public string name {
			get { return owner.objectName; }
			set { owner.objectName = value; }
		}

		// False when null or taken out of the scene, as in Unity.
		public static implicit operator bool (Object o) {
			return o is not null && o.owner.inScene;
		}

		// Copies the original's GameObject with a copy of each of its components, placed there.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = original.owner;
			GameObject copy = new GameObject(from.name);
			copy.tag = from.tag;
			copy.SetActive(from.activeSelf);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = from.transform.localScale;
			Object result = copy;
			foreach (Component c in from.components) {
				Component clone = c is Transform ? copy.transform : copy.Attach((Component)c.MemberwiseClone());
				if (c == original)
					result = clone;
			}
			return result;
		}

		// Takes the object out of the scene at the end of the frame.
		public static void Destroy (GameObject obj) {
			Engine.leaving.Add(obj);
		}
	}

	public class GameObject : Object {
		internal string objectName;
		internal List<Component> components = new List<Component>();
		internal bool inScene = true;
		internal float enteredAt = Time.time;
		private bool active = true;
		public string tag;
		public Transform transform;

		public GameObject (string name) {
			owner = this;
			objectName = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public bool activeSelf {
			get { return active; }
		}

		public void SetActive (bool value) {
			active = value;
		}

		internal Component Attach (Component c) {
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T> () where T : Component, new() {
			return (T)Attach(new T());
		}

		public Component GetComponent (Type type) {
			return components.Find(type.IsInstanceOfType);
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent(typeof(T));
		}

		// Calls the method on each component that has it.
		public void SendMessage (string method) {
			foreach (Component c in components.ToArray())
				Engine.Call(c, method);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.scene.Find(o => o.active && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject {
			get { return owner; }
		}

		public Transform transform {
			get { return owner.transform; }
		}

		public Component GetComponent (Type type) {
			return owner.GetComponent(type);
		}

		public T GetComponent<T> () where T : Component {
			return owner.GetComponent<T>();
		}

		public Component GetComponent (string typeName) {
			return owner.components.Find(c => c.GetType().Name == typeName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	// The host's entry: runs the scene one frame at a time.
	public static class Engine {
		public static readonly List<GameObject> scene = new List<GameObject>();
		// The GUI lines of the last frame, as the screen would show them.
		public static readonly List<string> screenLines = new List<string>();
		internal static readonly List<GameObject> leaving = new List<GameObject>();
		private static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
		private const float step = 1.0f / 60.0f;

		public static void Frame () {
			List<GameObject> present = new List<GameObject>(scene);
			Run(present, "Start");
			if (Time.timeScale > 0) {
				Run(present, "FixedUpdate");
				foreach (GameObject o in present) {
					Rigidbody body = o.GetComponent<Rigidbody>();
					if (body && o.activeSelf)
						body.position = body.position + body.velocity * step;
				}
			}
			Run(present, "Update");
			screenLines.Clear();
			Run(present, "OnGUI");
			GUI.click = null;
			Time.time += Time.timeScale * step;
			foreach (GameObject o in leaving)
				TakeOut(o);
			leaving.Clear();
		}

		// Start runs once, on a behaviour's first frame; the rest only after it.
		private static void Run (List<GameObject> objects, string method) {
			foreach (GameObject o in objects)
				foreach (Component c in o.components.ToArray())
					if (c is Behaviour b && b.enabled && o.inScene && o.activeSelf && (method == "Start" ? started.Add(b) : started.Contains(b)))
						Call(b, method);
		}

		internal static void Call (Component c, string method) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void TakeOut (GameObject o) {
			o.inScene = false;
			scene.Remove(o);
		}
	}
}
