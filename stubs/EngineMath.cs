// Stand-in for UnityEngine's math types: vectors, rotations, colours, Mathf and a seedable Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public static implicit operator Vector3(Vector2 v)
		{
			return new Vector3(v.x, v.y, 0);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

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

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 up
		{
			get { return new Vector3(0, 1, 0); }
		}

		private float magnitude
		{
			get { return (float) Math.Sqrt(x*x + y*y + z*z); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator *(Vector3 a, float d)
		{
			return new Vector3(a.x*d, a.y*d, a.z*d);
		}

		public static Vector3 operator /(Vector3 a, float d)
		{
			return new Vector3(a.x/d, a.y/d, a.z/d);
		}

		private static float Dot(Vector3 a, Vector3 b)
		{
			return a.x*b.x + a.y*b.y + a.z*b.z;
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y*b.z - a.z*b.y, a.z*b.x - a.x*b.z, a.x*b.y - a.y*b.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		/// <summary>
		/// The unsigned angle in degrees, 0 to 180.
		/// </summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			var lengths = from.magnitude*to.magnitude;
			if (lengths < 1e-15f)
				return 0;
			var cos = Mathf.Clamp(Dot(from, to)/lengths, -1, 1);
			return (float) (Math.Acos(cos)*180/Math.PI);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			return a + (b - a)*t;
		}

		/// <summary>
		/// Critically damped spring towards the target over this frame's deltaTime.
		/// </summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			smoothTime = Math.Max(0.0001f, smoothTime);
			var omega = 2f/smoothTime;
			var x = omega*Time.deltaTime;
			var exp = 1f/(1f + x + 0.48f*x*x + 0.235f*x*x*x);
			var change = current - target;
			var temp = (currentVelocity + change*omega)*Time.deltaTime;
			currentVelocity = (currentVelocity - temp*omega)*exp;
			// Unlike Unity's SmoothDamp, there is no maxSpeed limit, and nothing stops the result
			// from passing the target.
			return target + (change + temp)*exp;
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity
		{
			get { return new Quaternion(0, 0, 0, 1); }
		}

		/// <summary>
		/// Degrees about z, then x, then y, as the engine applies them.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(new Vector3(0, 1, 0), y)*Axis(new Vector3(1, 0, 0), x)*Axis(new Vector3(0, 0, 1), z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		private static Quaternion Axis(Vector3 axis, float degrees)
		{
			var half = degrees*Math.PI/360;
			var sin = (float) Math.Sin(half);
			return new Quaternion(axis.x*sin, axis.y*sin, axis.z*sin, (float) Math.Cos(half));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w*b.x + a.x*b.w + a.y*b.z - a.z*b.y,
				a.w*b.y - a.x*b.z + a.y*b.w + a.z*b.x,
				a.w*b.z + a.x*b.y - a.y*b.x + a.z*b.w,
				a.w*b.w - a.x*b.x - a.y*b.y - a.z*b.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			var axis = new Vector3(rotation.x, rotation.y, rotation.z);
			var t = Vector3.Cross(axis, point)*2;
			return point + t*rotation.w + Vector3.Cross(axis, t);
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red
		{
			get { return new Color(1, 0, 0); }
		}

		public static Color white
		{
			get { return new Color(1, 1, 1); }
		}
	}

	public static class Mathf
	{
		public static int Min(int a, int b)
		{
			return Math.Min(a, b);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max)
		{
			return Math.Max(min, Math.Min(max, value));
		}

		/// <summary>
		/// Halves round to the even integer, as in the engine.
		/// </summary>
		public static int RoundToInt(float f)
		{
			return (int) Math.Round(f, MidpointRounding.ToEven);
		}

		public static int CeilToInt(float f)
		{
			return (int) Math.Ceiling(f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a)*Clamp(t, 0, 1);
		}
	}

	public static class Random
	{
		private static System.Random _random = new System.Random();

		public static int seed
		{
			set { _random = new System.Random(value); }
		}

		/// <summary>
		/// Both ends included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (float) _random.NextDouble()*(max - min);
		}

		/// <summary>
		/// The maximum is excluded.
		/// </summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : _random.Next(min, max);
		}

		public static Vector2 insideUnitCircle
		{
			get
			{
				while (true)
				{
					var point = new Vector2(Range(-1f, 1f), Range(-1f, 1f));
					if (point.x*point.x + point.y*point.y <= 1)
						return point;
				}
			}
		}
	}
}
