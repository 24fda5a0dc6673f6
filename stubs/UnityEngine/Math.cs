// Stand-in for Unity's math types (Vector2/3, Quaternion, Color, Bounds, Rect, Mathf, Random): plain value math.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }

	public static Vector2 zero => new(0, 0);
	public static Vector2 one => new(1, 1);
	public static Vector2 up => new(0, 1);
	public static Vector2 right => new(1, 0);

	public float this[int i] {
		get => i == 0 ? x : i == 1 ? y : throw new IndexOutOfRangeException("Invalid Vector2 index!");
		set { if (i == 0) x = value; else if (i == 1) y = value; else throw new IndexOutOfRangeException("Invalid Vector2 index!"); }
	}
	public float sqrMagnitude => x * x + y * y;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() => this = normalized;

	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
	public static float Dot(Vector2 a, Vector2 b) => a.x * b.x + a.y * b.y;
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => a + (b - a) * Mathf.Clamp01(t);

	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator -(Vector2 a) => new(-a.x, -a.y);
	public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
	public static Vector2 operator *(float d, Vector2 a) => a * d;
	public static Vector2 operator /(Vector2 a, float d) => new(a.x / d, a.y / d);
	// Unity compares vectors approximately.
	public static bool operator ==(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);

	public override bool Equals(object o) => o is Vector2 v && x.Equals(v.x) && y.Equals(v.y);
	public override int GetHashCode() => HashCode.Combine(x, y);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero => new(0, 0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1, 0);
	public static Vector3 right => new(1, 0, 0);

	public float this[int i] {
		get => i switch { 0 => x, 1 => y, 2 => z, _ => throw new IndexOutOfRangeException("Invalid Vector3 index!") };
		set {
			switch (i) {
				case 0: x = value; break;
				case 1: y = value; break;
				case 2: z = value; break;
				default: throw new IndexOutOfRangeException("Invalid Vector3 index!");
			}
		}
	}
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => (float)Math.Sqrt(sqrMagnitude);
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public void Normalize() => this = normalized;

	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
		var d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

	public override bool Equals(object o) => o is Vector3 v && x.Equals(v.x) && y.Equals(v.y) && z.Equals(v.z);
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
}

// Euler angles use Unity's convention: roll about Z, then pitch about X, then yaw about Y, in degrees.
public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity => new(0, 0, 0, 1);

	public static Quaternion Euler(float x, float y, float z) {
		float h = Mathf.Deg2Rad * 0.5f;
		var qx = new Quaternion(Mathf.Sin(x * h), 0, 0, Mathf.Cos(x * h));
		var qy = new Quaternion(0, Mathf.Sin(y * h), 0, Mathf.Cos(y * h));
		var qz = new Quaternion(0, 0, Mathf.Sin(z * h), Mathf.Cos(z * h));
		return qy * qx * qz;
	}
	public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

	public Vector3 eulerAngles {
		get {
			// From the rotation matrix of Ry * Rx * Rz.
			float m12 = 2 * (y * z - x * w), m02 = 2 * (x * z + y * w), m22 = 1 - 2 * (x * x + y * y);
			float m10 = 2 * (x * y + z * w), m11 = 1 - 2 * (x * x + z * z);
			float ex = (float)Math.Asin(Mathf.Clamp(-m12, -1, 1)), ey, ez;
			if (Math.Abs(m12) < 0.9999f) { ey = Mathf.Atan2(m02, m22); ez = Mathf.Atan2(m10, m11); }
			else { ey = Mathf.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z)); ez = 0; }  // gimbal lock
			return new Vector3(Mathf.Repeat(ex * Mathf.Rad2Deg, 360), Mathf.Repeat(ey * Mathf.Rad2Deg, 360), Mathf.Repeat(ez * Mathf.Rad2Deg, 360));
		}
		set => this = Euler(value);
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		var u = new Vector3(q.x, q.y, q.z);
		var t = 2 * Vector3.Cross(u, v);
		return v + q.w * t + Vector3.Cross(u, t);
	}
	public static bool operator ==(Quaternion a, Quaternion b) => a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w > 0.999999f;
	public static bool operator !=(Quaternion a, Quaternion b) => !(a == b);

	public override bool Equals(object o) => o is Quaternion q && x.Equals(q.x) && y.Equals(q.y) && z.Equals(q.z) && w.Equals(q.w);
	public override int GetHashCode() => HashCode.Combine(x, y, z, w);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1) { }

	public static Color white => new(1, 1, 1);
	public static Color black => new(0, 0, 0);
	public static Color red => new(1, 0, 0);
	public static Color green => new(0, 1, 0);
	public static Color blue => new(0, 0, 1);
	public static Color yellow => new(1, 0.92156863f, 0.015686275f);
	public static Color gray => new(0.5f, 0.5f, 0.5f);
	public static Color magenta => new(1, 0, 1);

	public static Color Lerp(Color a, Color b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static Color operator +(Color x, Color y) => new(x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
	public static Color operator -(Color x, Color y) => new(x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
	public static Color operator *(Color x, Color y) => new(x.r * y.r, x.g * y.g, x.b * y.b, x.a * y.a);
	public static Color operator *(Color c, float d) => new(c.r * d, c.g * d, c.b * d, c.a * d);
	public static Color operator *(float d, Color c) => c * d;
	public static Color operator /(Color c, float d) => new(c.r / d, c.g / d, c.b / d, c.a / d);
	/// <summary>
	/// Compares each channel exactly, unlike Unity, whose Color == goes through Vector4 equality
	/// and so allows a tiny difference.
	/// </summary>
	public static bool operator ==(Color x, Color y) => x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a;
	public static bool operator !=(Color x, Color y) => !(x == y);

	public override bool Equals(object o) => o is Color c && this == c;
	public override int GetHashCode() => HashCode.Combine(r, g, b, a);
	public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
}

public struct Bounds {
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 center { get; set; }
	public Vector3 extents { get; set; }
	public Vector3 size { get => extents * 2; set => extents = value * 0.5f; }
	public Vector3 min => center - extents;
	public Vector3 max => center + extents;

	public bool Contains(Vector3 p) {
		Vector3 lo = min, hi = max;
		return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
	}
	public void Encapsulate(Vector3 p) {
		Vector3 lo = min, hi = max;
		SetMinMax(new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z)),
			new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z)));
	}
	public void Encapsulate(Bounds b) { Encapsulate(b.min); Encapsulate(b.max); }
	void SetMinMax(Vector3 lo, Vector3 hi) { extents = (hi - lo) * 0.5f; center = lo + extents; }
	public override string ToString() => $"Center: {center}, Extents: {extents}";
}

public struct Mathf {
	public const float PI = (float)Math.PI;
	public const float Epsilon = float.Epsilon;
	public const float Deg2Rad = PI / 180f;
	public const float Rad2Deg = 180f / PI;

	public static float Abs(float f) => Math.Abs(f);
	public static int Abs(int i) => Math.Abs(i);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Min(float a, float b) => a < b ? a : b;
	public static int Min(int a, int b) => a < b ? a : b;
	public static float Min(params float[] v) { float m = v.Length > 0 ? v[0] : 0; foreach (var f in v) m = Min(m, f); return m; }
	public static int Min(params int[] v) { int m = v.Length > 0 ? v[0] : 0; foreach (var i in v) m = Min(m, i); return m; }
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Max(params float[] v) { float m = v.Length > 0 ? v[0] : 0; foreach (var f in v) m = Max(m, f); return m; }
	public static int Max(params int[] v) { int m = v.Length > 0 ? v[0] : 0; foreach (var i in v) m = Max(m, i); return m; }
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Floor(float f) => (float)Math.Floor(f);
	public static float Round(float f) => (float)Math.Round(f);  // to even, like Unity
	public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float Sign(float f) => f >= 0 ? 1 : -1;
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float MoveTowards(float current, float target, float maxDelta) =>
		Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
	public static float Repeat(float t, float length) => Clamp(t - Floor(t / length) * length, 0, length);
}

// Seeded so runs are repeatable; Engine.Reset reseeds it.
public static class Random {
	const int Seed = 12345;
	static System.Random rng = new(Seed);
	internal static void Reseed() => rng = new System.Random(Seed);

	/// <summary>
	/// NextDouble never returns 1, so values fall in [0, 1), while Unity's Random.value may also
	/// return 1.0.
	/// </summary>
	public static float value => (float)rng.NextDouble();
}
