// Stand-in of the engine (not the engine itself): vectors, rotations, colours and maths, handed on
// to System.Numerics and System.Math where they do the work.
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

		internal N.Vector3 N => new N.Vector3(x, y, z);

		public static Vector3 zero => new Vector3();
		public static Vector3 up => new Vector3(0, 1, 0);

		public float magnitude => N.Length();

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	}

	public struct Quaternion
	{
		internal N.Quaternion q;

		Quaternion(N.Quaternion q) { this.q = q; }

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary>
		/// Degrees; z first, then x, then y, as the engine turns.
		/// </summary>
		public static Quaternion Euler(Vector3 e) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(e.y * Mathf.Deg2Rad, e.x * Mathf.Deg2Rad, e.z * Mathf.Deg2Rad));

		public static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.N), angle * Mathf.Deg2Rad));

		/// <summary>
		/// The rotation whose forward (z) is the given direction and whose up stays as near world up as it can.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			var f = N.Vector3.Normalize(forward.N);
			var r = N.Vector3.Cross(N.Vector3.UnitY, f);
			r = r.LengthSquared() < 1e-8f ? N.Vector3.UnitX : N.Vector3.Normalize(r);
			var u = N.Vector3.Cross(f, r);
			var m = new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(m));
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Mathf.Clamp01(t)));

		public static Quaternion Inverse(Quaternion a) => new Quaternion(N.Quaternion.Inverse(a.q));

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.N, a.q));
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white => new Color(1, 1, 1);

		public static Color Lerp(Color x, Color y, float t)
		{
			t = Mathf.Clamp01(t);
			return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180), Rad2Deg = 1 / Deg2Rad;

		public static float Sin(float f) => (float)System.Math.Sin(f);
		public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
		public static float Round(float f) => (float)System.Math.Round(f, System.MidpointRounding.ToEven);
		public static float Clamp(float v, float min, float max) => System.Math.Clamp(v, min, max);
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble is under 1, so the result here always stays below max; Unity's float Range
		/// can return max itself.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
