// Stand-in for Unity's value types and small static helpers: Vector3, Vector4, Quaternion, Color, Color32,
// Ray, RaycastHit, Mathf, Random (seeded from RANDOM_SEED), Time (the player's fixed-step frame clock), Debug.
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Compares the three floats exactly, whereas Unity's Vector3 == treats vectors with a tiny
		/// difference as equal, so values that differ only by rounding compare unequal here.
		/// </summary>
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		/// <summary>
		/// Clamps only from above: a t of 1 or more gives b exactly, but a negative t extrapolates
		/// past a, whereas Unity's Vector3.Lerp clamps t to 0..1.
		/// </summary>
		internal static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return t >= 1f ? b : a + (b - a) * t; }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }
		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }
		public static Quaternion Euler(float x, float y, float z)
		{
			Func<float, double> h = a => a * Math.PI / 360.0;
			Quaternion qx = new Quaternion((float)Math.Sin(h(x)), 0f, 0f, (float)Math.Cos(h(x)));
			Quaternion qy = new Quaternion(0f, (float)Math.Sin(h(y)), 0f, (float)Math.Cos(h(y)));
			Quaternion qz = new Quaternion(0f, 0f, (float)Math.Sin(h(z)), (float)Math.Cos(h(z)));
			return qy * qx * qz;
		}
		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Ray { }
	public struct RaycastHit { public Collider collider; }

	public static class Mathf
	{
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random rng;
		internal static void Reset()
		{
			int seed;
			rng = int.TryParse(Environment.GetEnvironmentVariable("RANDOM_SEED"), out seed) ? new System.Random(seed) : new System.Random();
		}
		static System.Random R { get { if (rng == null) Reset(); return rng; } }
		// int: max excluded; float: max included.
		public static int Range(int min, int max) { return max <= min ? min : R.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)(R.Next() / (double)(int.MaxValue - 1)) * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Player.Step; } }
		public static float timeSinceLevelLoad { get { return (float)(Player.clock - Player.levelStart); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}
}
