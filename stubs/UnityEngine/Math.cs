// Stand-in for the Unity engine's math types: left-handed, angles in degrees, as the engine has them.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this / m : zero; } }

		public void Set(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		public static float Angle(Vector3 from, Vector3 to)
		{
			var m = from.magnitude * to.magnitude;
			return m < 1e-15f ? 0 : (float)(Math.Acos(Math.Clamp(Dot(from, to) / m, -1f, 1f)) * 180 / Math.PI);
		}

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }

		public override string ToString() { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Applied Z, then X, then Y, as the engine does.
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(new Vector3(0, 1, 0), y) * Axis(new Vector3(1, 0, 0), x) * Axis(new Vector3(0, 0, 1), z);
		}

		public static Quaternion Euler(Vector3 euler) { return Euler(euler.x, euler.y, euler.z); }

		static Quaternion Axis(Vector3 axis, float degrees)
		{
			var half = degrees * Math.PI / 360;
			var s = axis * (float)Math.Sin(half);
			return new Quaternion(s.x, s.y, s.z, (float)Math.Cos(half));
		}

		/// <summary>
		/// Internal here, while Unity's Quaternion.Inverse is public.
		/// </summary>
		internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			var dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0)
			{
				dot = -dot;
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
			}
			double wa = 1 - t, wb = t;
			if (dot < 0.9995f)
			{
				var angle = Math.Acos(dot);
				wa = Math.Sin((1 - t) * angle) / Math.Sin(angle);
				wb = Math.Sin(t * angle) / Math.Sin(angle);
			}
			var q = new Quaternion((float)(a.x * wa + b.x * wb), (float)(a.y * wa + b.y * wb), (float)(a.z * wa + b.z * wb), (float)(a.w * wa + b.w * wb));
			var m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		// The rotation whose forward is along forward and whose up leans to up.
		internal static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			// Unity exposes LookRotation publicly; here it is internal and reached through
			// Transform.LookAt.
			var z = forward.normalized;
			var x = Vector3.Cross(up, z).normalized;
			if (x.magnitude == 0)
				x = Vector3.Cross(Math.Abs(z.x) < 0.9f ? new Vector3(1, 0, 0) : new Vector3(0, 1, 0), z).normalized;
			var y = Vector3.Cross(z, x);
			var trace = x.x + y.y + z.z;
			if (trace > 0)
			{
				var s = 0.5f / (float)Math.Sqrt(trace + 1);
				return new Quaternion((y.z - z.y) * s, (z.x - x.z) * s, (x.y - y.x) * s, 0.25f / s);
			}
			if (x.x > y.y && x.x > z.z)
			{
				var s = 2 * (float)Math.Sqrt(1 + x.x - y.y - z.z);
				return new Quaternion(0.25f * s, (y.x + x.y) / s, (z.x + x.z) / s, (y.z - z.y) / s);
			}
			if (y.y > z.z)
			{
				var s = 2 * (float)Math.Sqrt(1 + y.y - x.x - z.z);
				return new Quaternion((y.x + x.y) / s, 0.25f * s, (z.y + y.z) / s, (z.x - x.z) / s);
			}
			var r = 2 * (float)Math.Sqrt(1 + z.z - x.x - y.y);
			return new Quaternion((z.x + x.z) / r, (z.y + y.z) / r, 0.25f * r, (x.y - y.x) / r);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color white { get { return new Color(1, 1, 1, 1); } }

		public static Color operator *(Color c, float f) { return new Color(c.r * f, c.g * f, c.b * f, c.a * f); }
	}

	public static class Mathf
	{
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Clamp01(float value) { return Math.Clamp(value, 0f, 1f); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public static class Random
	{
		// Both ends included.
		public static float Range(float min, float max)
		{
			// Draws from System.Random.Shared rather than a generator of its own as Unity's Random
			// has, so Unity's seeding has no counterpart here.
			return min + (max - min) * (float)(System.Random.Shared.Next(int.MaxValue) / (double)(int.MaxValue - 1));
		}

		// max excluded.
		public static int Range(int min, int max) { return max > min ? System.Random.Shared.Next(min, max) : min; }

		public static Vector3 onUnitSphere
		{
			get
			{
				float z = Range(-1f, 1f), angle = Range(0f, 2 * (float)Math.PI), r = (float)Math.Sqrt(1 - z * z);
				return new Vector3(r * (float)Math.Cos(angle), r * (float)Math.Sin(angle), z);
			}
		}
	}
}
