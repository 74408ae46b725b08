// Stand-in for the engine's math types (UnityEngine.Vector2, Vector3, Quaternion, Mathf, Color,
// Random): only the members the game calls, computed for real in the engine's left-handed,
// y-up, z-forward convention.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2 (float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }

		public static float Distance (Vector2 a, Vector2 b)
		{
			return (float)Math.Sqrt ((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt (Dot (this, this)); } }
		/// <summary>
		/// Lengths up to 1e-6 give zero here, but Unity's cut-off is 1e-5, so vectors between the
		/// two are normalized here and zero in Unity.
		/// </summary>
		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : zero; } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		// Equal when closer than 1e-5, as the engine compares vectors.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () << 2 ^ z.GetHashCode () >> 2; }

		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

		/// <summary>
		/// Each component is printed at full precision here, where Unity rounds it to a few
		/// decimals.
		/// </summary>
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		static Quaternion AxisAngle (Vector3 axis, float degrees)
		{
			float half = degrees * Mathf.Deg2Rad / 2;
			float s = (float)Math.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos (half));
		}

		/// <summary>z degrees around z, then x around x, then y around y.</summary>
		public static Quaternion Euler (float x, float y, float z)
		{
			return AxisAngle (new Vector3 (0, 1, 0), y) * AxisAngle (new Vector3 (1, 0, 0), x) * AxisAngle (new Vector3 (0, 0, 1), z);
		}

		public Vector3 eulerAngles {
			get {
				float m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - w * x);
				float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				float ex = (float)Math.Asin (Mathf.Clamp (-m12, -1, 1));
				float ey = (float)Math.Atan2 (m02, m22), ez = (float)Math.Atan2 (m10, m11);
				return new Vector3 (Positive (ex), Positive (ey), Positive (ez));
			}
		}

		static float Positive (float radians)
		{
			float d = radians * Mathf.Rad2Deg;
			return d < 0 ? d + 360 : d;
		}

		public static Quaternion LookRotation (Vector3 forward)
		{
			Vector3 f = forward.normalized;
			Vector3 r = Vector3.Cross (Vector3.up, f).normalized;
			if (r.magnitude < 1e-6f) {
				r = new Vector3 (1, 0, 0);
			}
			Vector3 u = Vector3.Cross (f, r);
			// Rotation matrix with columns r, u, f turned into a quaternion.
			float trace = r.x + u.y + f.z;
			if (trace > 0) {
				float s = (float)Math.Sqrt (trace + 1) * 2;
				return new Quaternion ((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
			}
			if (r.x > u.y && r.x > f.z) {
				float s = (float)Math.Sqrt (1 + r.x - u.y - f.z) * 2;
				return new Quaternion (s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z) {
				float s = (float)Math.Sqrt (1 + u.y - r.x - f.z) * 2;
				return new Quaternion ((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float t = (float)Math.Sqrt (1 + f.z - r.x - u.y) * 2;
			return new Quaternion ((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
		}

		public static float Angle (Quaternion a, Quaternion b)
		{
			float dot = Math.Abs (a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w);
			return dot > 0.999999f ? 0 : (float)Math.Acos (Math.Min (dot, 1f)) * 2 * Mathf.Rad2Deg;
		}

		public static Quaternion Inverse (Quaternion q) { return new Quaternion (-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180;
		public const float Rad2Deg = 180 / PI;

		public static float Sin (float f) { return (float)Math.Sin (f); }
		public static float Clamp (float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color (1, 1, 1, 1); } }

		/// <summary>t is clamped to 0..1.</summary>
		public static Color Lerp (Color from, Color to, float t)
		{
			t = Mathf.Clamp (t, 0, 1);
			return new Color (from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	public static class Random
	{
		static System.Random s_random = new System.Random ();

		/// <summary>max is exclusive.</summary>
		public static int Range (int min, int max) { return max <= min ? min : s_random.Next (min, max); }
	}
}
