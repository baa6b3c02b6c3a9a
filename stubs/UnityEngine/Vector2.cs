// Stand-in for Unity's Vector2 (the engine is not here): a 2D vector.
namespace UnityEngine
{
	/// <summary>
	/// Unity's Vector2 also has normalized, Distance and more; only these exist here.
	/// </summary>
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x + b.x, a.y + b.y);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		public static Vector2 operator -(Vector2 vector)
		{
			return new Vector2(-vector.x, -vector.y);
		}

		public static Vector2 operator /(Vector2 vector, float divisor)
		{
			return new Vector2(vector.x / divisor, vector.y / divisor);
		}
	}
}
