// Stand-in for the Unity engine's math types: Vector2, Vector3, Quaternion, Matrix4x4, Mathf and
// Random, with only the members the game's scripts call.
namespace UnityEngine
{
	/// <summary>
	/// A 2D point.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// A 3D point.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	/// <summary>
	/// A rotation; only the identity is used.
	/// </summary>
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion identity
		{
			get { Quaternion q = new Quaternion(); q.w = 1; return q; }
		}
	}

	/// <summary>
	/// A 4x4 matrix indexed [row, column].
	/// </summary>
	public class Matrix4x4
	{
		private float[] values = new float[16];

		public float this[int row, int column]
		{
			get { return values[row * 4 + column]; }
			set { values[row * 4 + column] = value; }
		}
	}

	/// <summary>
	/// Float helpers.
	/// </summary>
	public static class Mathf
	{
		public const float PI = 3.14159265f;

		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Abs(float f) { return System.Math.Abs(f); }
		public static float Sin(float f) { return (float)System.Math.Sin(f); }
		public static float Tan(float f) { return (float)System.Math.Tan(f); }
		public static int CeilToInt(float f) { return (int)System.Math.Ceiling(f); }
		public static int RoundToInt(float f) { return (int)System.Math.Round(f); }
		public static float Clamp01(float f) { return f < 0 ? 0 : f > 1 ? 1 : f; }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	/// <summary>
	/// Random numbers.
	/// </summary>
	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// An int from min up to max - 1.
		/// </summary>
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}
}
