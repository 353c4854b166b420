// Stand-in for the Unity engine's math types, not Unity: only the members that the scripts and the host call.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }
		internal N.Vector3 v => new N.Vector3(x, y, z);
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.v + b.v);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.v - b.v);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.v);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.v * f);
		public static Vector3 operator *(float f, Vector3 a) => new Vector3(a.v * f);
		public static float Distance(Vector3 a, Vector3 b) => N.Vector3.Distance(a.v, b.v);
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Rect
	{
		public float x, y;
	}

	public struct Quaternion
	{
		const float D = MathF.PI / 180;
		public float x, y, z, w;
		internal Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		internal N.Quaternion q => new N.Quaternion(x, y, z, w);
		internal static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		internal Quaternion inverse => new Quaternion(N.Quaternion.Inverse(q));
		internal Quaternion normalized => new Quaternion(N.Quaternion.Normalize(q));
		// About z, then x, then y, as Unity turns.
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * D, x * D, z * D));
		internal static Quaternion AngleAxis(float angle, Vector3 axis) => new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.v), angle * D));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion a, Vector3 v) => new Vector3(N.Vector3.Transform(v.v, a.q));
		internal Vector3 eulerAngles => new Vector3(
			Angle(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
			Angle(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Angle(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
		static float Angle(float radians) => (radians / D + 360) % 360;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Abs(float f) => Math.Abs(f);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public static float PingPong(float t, float length) => length - Math.Abs(t % (2 * length) - length);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// The result can equal min but never max; Unity's float Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
