// Stands in for the Unity engine: its value types (vectors, rotations, rects, colours, keys, touches).
// Not Unity: only the members that src/ and the example call.
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero {
			get { return new Vector2(0, 0); }
		}

		// Unsigned, in degrees.
		public static float Angle (Vector2 from, Vector2 to) {
			float lengths = (float)Math.Sqrt((from.x * from.x + from.y * from.y) * (to.x * to.x + to.y * to.y));
			if (lengths < 1e-15f)
				return 0;
			return (float)(Math.Acos(Math.Clamp((from.x * to.x + from.y * to.y) / lengths, -1, 1)) * 180 / Math.PI);
		}

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2 (Vector3 v) {
			return new Vector2(v.x, v.y);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero {
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 right {
			get { return new Vector3(1, 0, 0); }
		}

		public float sqrMagnitude {
			get { return x * x + y * y + z * z; }
		}

		public void Normalize () {
			float length = (float)Math.Sqrt(sqrMagnitude);
			this = length > 1e-5f ? this * (1 / length) : zero;
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Math.Clamp(t, 0, 1);
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d) {
			return new Vector3(a.x * d, a.y * d, a.z * d);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity {
			get { return new Quaternion(0, 0, 0, 1); }
		}

		// Degrees, applied in Unity's order: z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1);
		}

		private static Quaternion Axis (float degrees, float ax, float ay, float az) {
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}

		// In [0, 360).
		private static float Degrees (double radians) {
			float degrees = (float)(radians * 180 / Math.PI) + 360;
			return degrees >= 360 ? degrees - 360 : degrees;
		}

		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		private static Vector3 Cross (Vector3 a, Vector3 b) {
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 center {
			get { return new Vector2(x + width / 2, y + height / 2); }
		}

		public bool Contains (Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		/// <summary>
		/// Gives "(x, y, width, height)" in plain numbers; Unity's Rect prints labelled fields such
		/// as "x:0.00".
		/// </summary>
		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2}, {3})", x, y, width, height);
		}
	}

	/// <summary>
	/// A record struct, so ToString gives the record form, unlike Unity's "RGBA(...)". Screen lines
	/// show colours in that form.
	/// </summary>
	public record struct Color (float r, float g, float b, float a) {
		public static Color white {
			get { return new Color(1, 1, 1, 1); }
		}

		public static Color red {
			get { return new Color(1, 0, 0, 1); }
		}

		public static Color yellow {
			get { return new Color(1, 0.92f, 0.016f, 1); }
		}
	}

	/// <summary>
	/// Numbered from 0 in this order, unlike Unity, where for example A is 97; parsing by name is
	/// unaffected.
	/// </summary>
	public enum KeyCode {
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}
}
