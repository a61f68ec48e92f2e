// Stand-in for the Unity engine, not the engine: the maths types with only the members that the game's
// scripts and the example call.
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {

		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);

		public float sqrMagnitude => x * x + y * y;

		public float magnitude => Mathf.Sqrt(sqrMagnitude);

		public Vector2 normalized {
			get {
				Vector2 v = this;
				v.Normalize();
				return v;
			}
		}

		/// <summary>
		/// Makes this vector one long; a vector too short to have a direction becomes zero.
		/// </summary>
		public void Normalize() {
			float m = magnitude;
			this = m > 1e-5f ? this / m : zero;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public float sqrMagnitude => x * x + y * y + z * z;

		public Vector3 normalized {
			get {
				float m = Mathf.Sqrt(sqrMagnitude);
				return m > 1e-5f ? this * (1 / m) : zero;
			}
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	/// <summary>
	/// A rotation about z only, kept as its angle in degrees.
	/// </summary>
	public struct Quaternion {

		internal float angle;

		public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = z };
	}

	public struct Rect {

		public Vector2 position, size;

		public Rect(float x, float y, float width, float height) {
			position = new Vector2(x, y);
			size = new Vector2(width, height);
		}
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);

		public static Color green => new Color(0, 1, 0, 1);
	}

	public static class Mathf {

		public const float Rad2Deg = 57.29578f;

		public const float Deg2Rad = 0.01745329f;

		public static float Min(params float[] values) => values.Min();

		public static float Max(float a, float b) => Math.Max(a, b);

		public static float Round(float f) => MathF.Round(f);

		public static float Sqrt(float f) => MathF.Sqrt(f);

		public static float Pow(float f, float p) => MathF.Pow(f, p);

		public static float Sin(float f) => MathF.Sin(f);

		public static float Cos(float f) => MathF.Cos(f);

		public static float Atan2(float y, float x) => MathF.Atan2(y, x);

		public static float Lerp(float a, float b, float t) => a + (b - a) * t;

		/// <summary>
		/// Lerps along the shorter way round the circle.
		/// </summary>
		public static float LerpAngle(float a, float b, float t) {
			float delta = ((b - a) % 360 + 360) % 360;
			if (delta > 180) {
				delta -= 360;
			}
			return a + delta * t;
		}
	}

	public static class Random {

		static readonly System.Random random = new System.Random();

		/// <summary>
		/// A whole number from min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
