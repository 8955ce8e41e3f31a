// Stands in for the Unity engine: the built-in components and services that src/ calls, each doing
// the plain work its callers expect. Not Unity: only the members that src/ and the example call.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 TransformDirection (Vector3 direction) {
			return rotation * direction;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation {
			get { return transform.rotation; }
		}
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// Screen pixels x, y and z = distance in front of the camera, to a world point (perspective).
		public Vector3 ScreenToWorldPoint (Vector3 point) {
			float halfHeight = (float)Math.Tan(fieldOfView * Math.PI / 360) * point.z;
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 local = new Vector3((point.x / Screen.width * 2 - 1) * halfWidth, (point.y / Screen.height * 2 - 1) * halfHeight, point.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class ParticleSystem : Component {
		public float duration = 1;

		// Alive until its duration of game time has passed since its object entered the scene.
		public bool IsAlive () {
			return Time.time < gameObject.enteredAt + duration;
		}
	}

	public static class Time {
		public static float time;
		public static float timeScale = 1;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Clamp(value, min, max);
		}
	}

	public static class Random {
		private static readonly System.Random generator = new System.Random();

		public static float Range (float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Debug {
		// False: a player's build; a development build would set it.
		public static bool isDebugBuild;

		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void Log (object message, Object context) {
			Console.WriteLine(message);
		}
	}

	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt (string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll () {
			ints.Clear();
		}

		// For the host's display.
		public static IEnumerable<KeyValuePair<string, int>> All () {
			return ints;
		}
	}

	public static class Application {
		public static int loadedLevel;

		// Takes every object out of the scene; the host then builds that level's scene.
		public static void LoadLevel (int level) {
			foreach (GameObject o in Engine.scene.ToArray())
				Engine.TakeOut(o);
			loadedLevel = level;
		}
	}

	// The device's state: plain fields that the host sets.
	public static class Input {
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		public static HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		public static string[] joystickNames = new string[0];
		public static Vector2 stick;

		public static int touchCount {
			get { return touches.Length; }
		}

		public static Touch GetTouch (int index) {
			return touches[index];
		}

		public static bool GetKey (KeyCode key) {
			return heldKeys.Contains(key);
		}

		public static bool GetKey (string name) {
			return Enum.TryParse(name, true, out KeyCode key) && GetKey(key);
		}

		public static string[] GetJoystickNames () {
			return joystickNames;
		}

		public static float GetAxis (string axis) {
			return GetAxisRaw(axis);
		}

		// -1, 0 or 1 from the held keys, plus the stick while a joystick is connected.
		public static float GetAxisRaw (string axis) {
			bool horizontal = axis == "Horizontal";
			float value = (GetKey(horizontal ? KeyCode.D : KeyCode.W) || GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
				- (GetKey(horizontal ? KeyCode.A : KeyCode.S) || GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
			if (joystickNames.Length > 0)
				value += horizontal ? stick.x : stick.y;
			return Mathf.Clamp(value, -1, 1);
		}
	}

	// Immediate-mode GUI: each call adds a line to the frame's screen list. Rects start at the top left.
	public static class GUI {
		public static Color color = Color.white;
		public static bool enabled = true;
		// Where the host clicks in this frame, if anywhere.
		public static Vector2? click;

		public static void Label (Rect position, string text) {
			Show("Label", position, text);
		}

		public static bool Button (Rect position, string text) {
			Show("Button", position, text);
			return Clicked(position);
		}

		public static int Toolbar (Rect position, int selected, string[] texts) {
			Show("Toolbar", position, string.Join(" | ", texts) + " [" + texts[selected] + "]");
			if (Clicked(position))
				return (int)((click.Value.x - position.x) / (position.width / texts.Length));
			return selected;
		}

		private static bool Clicked (Rect position) {
			return enabled && click.HasValue && position.Contains(click.Value);
		}

		private static void Show (string kind, Rect position, string text) {
			Engine.screenLines.Add(kind + " " + position + " " + text + (color == Color.white ? "" : " " + color) + (enabled ? "" : " (disabled)"));
		}
	}
}
