// Stand-in for the Unity engine: the math types the scripts use (vectors, rotation, matrices, colour, Mathf, Random).
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }

		internal float this[int axis]
		{
			get { return axis == 0 ? x : axis == 1 ? y : z; }
			set { if (axis == 0) x = value; else if (axis == 1) y = value; else z = value; }
		}

		public Vector3 normalized
		{
			get
			{
				float m = (float)Math.Sqrt(Dot(this, this));
				return m > 1e-5f ? this / m : new Vector3(0, 0, 0);
			}
		}
		public void Normalize() { this = normalized; }

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { t = Mathf.Clamp01(t); return a + (b - a) * t; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static implicit operator Vector4(Vector3 v) { return new Vector4(v.x, v.y, v.z, 0); }

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }
	}

	public struct Vector4
	{
		public float x, y, z, w;
		public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static float Dot(Vector4 a, Vector4 b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
		public static Vector4 operator *(Vector4 a, float d) { return new Vector4(a.x * d, a.y * d, a.z * d, a.w * d); }
	}

	/// <summary>A rotation kept as the Euler angles it was made from, each in [0, 360).</summary>
	public struct Quaternion
	{
		private Vector3 euler;

		public static Quaternion Euler(float x, float y, float z) { var q = new Quaternion(); q.eulerAngles = new Vector3(x, y, z); return q; }
		/// <summary>
		/// A default value here is the zero rotation, unlike Unity, where a default Quaternion is
		/// all zeros and not a valid rotation.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles
		{
			// Gives back the angles as they were set, only wrapped, unlike Unity, which works them
			// out from the rotation and may return a different but equal set.
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }

		/// <summary>Unity's order: z, then x, then y (column vectors: Ry * Rx * Rz).</summary>
		internal System.Numerics.Matrix4x4 Matrix()
		{
			const float rad = (float)(Math.PI / 180);
			var rx = System.Numerics.Matrix4x4.Transpose(System.Numerics.Matrix4x4.CreateRotationX(euler.x * rad));
			var ry = System.Numerics.Matrix4x4.Transpose(System.Numerics.Matrix4x4.CreateRotationY(euler.y * rad));
			var rz = System.Numerics.Matrix4x4.Transpose(System.Numerics.Matrix4x4.CreateRotationZ(euler.z * rad));
			return ry * rx * rz;
		}
	}

	/// <summary>Elements as (row, column); the single index counts down the columns, as in Unity.</summary>
	public struct Matrix4x4
	{
		internal System.Numerics.Matrix4x4 m;

		public float this[int index]
		{
			get { return m[index % 4, index / 4]; }
			set { m[index % 4, index / 4] = value; }
		}

		public Matrix4x4 inverse
		{
			get { var r = new Matrix4x4(); System.Numerics.Matrix4x4.Invert(m, out r.m); return r; }
		}

		public static Vector4 operator *(Matrix4x4 a, Vector4 v)
		{
			var r = new float[4];
			for (int i = 0; i < 4; i++) r[i] = a.m[i, 0] * v.x + a.m[i, 1] * v.y + a.m[i, 2] * v.z + a.m[i, 3] * v.w;
			return new Vector4(r[0], r[1], r[2], r[3]);
		}

		public Vector3 MultiplyPoint(Vector3 p)
		{
			Vector4 r = this * new Vector4(p.x, p.y, p.z, 1);
			return new Vector3(r.x / r.w, r.y / r.w, r.z / r.w);
		}

		public Vector3 MultiplyVector(Vector3 v)
		{
			Vector4 r = this * (Vector4)v;
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		internal static float Clamp01(float t) { return t < 0 ? 0 : t > 1 ? 1 : t; }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random
	{
		/// <summary>
		/// Seeded with 0 and reset to that by Engine.Reset, so every run draws the same numbers,
		/// unlike Unity, which seeds itself differently each start.
		/// </summary>
		internal static System.Random source = new System.Random(0);
		/// <summary>An int from min up to, not including, max.</summary>
		public static int Range(int min, int max) { return max > min ? source.Next(min, max) : min; }
	}
}
