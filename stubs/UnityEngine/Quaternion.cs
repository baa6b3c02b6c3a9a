// Stand-in for Unity's Quaternion (the engine is not here): rotations; Euler angles in degrees applied Z, then X, then Y.
using System;

namespace UnityEngine
{
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Quaternion AngleAxis(float axisX, float axisY, float axisZ, float degrees)
		{
			double halfAngle = degrees * Math.PI / 360;
			double sine = Math.Sin(halfAngle);
			return new Quaternion((float)(axisX * sine), (float)(axisY * sine), (float)(axisZ * sine), (float)Math.Cos(halfAngle));
		}

		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(0, 1, 0, y) * AngleAxis(1, 0, 0, x) * AngleAxis(0, 0, 1, z);
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return Euler(euler.x, euler.y, euler.z);
		}

		/// <summary>
		/// The rotation whose forward (z) axis points along forward and whose up (y) axis is as
		/// near to up as it can be; identity for a zero forward.
		/// </summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			if (forward.sqrMagnitude < 1e-12f)
			{
				return identity;
			}
			Vector3 forwardAxis = forward.normalized;
			Vector3 rightAxis = Vector3.Cross(up, forwardAxis);
			if (rightAxis.sqrMagnitude < 1e-12f)
			{
				rightAxis = Vector3.Cross(Math.Abs(forwardAxis.x) < 0.9f ? Vector3.right : Vector3.up, forwardAxis);
			}
			rightAxis = rightAxis.normalized;
			Vector3 upAxis = Vector3.Cross(forwardAxis, rightAxis);
			return FromAxes(rightAxis, upAxis, forwardAxis);
		}

		/// <summary>
		/// The rotation of the orthonormal axes (the columns of a rotation matrix), computed from
		/// its largest diagonal term for precision.
		/// </summary>
		static Quaternion FromAxes(Vector3 right, Vector3 up, Vector3 forward)
		{
			float trace = right.x + up.y + forward.z;
			float scale;
			if (trace > 0)
			{
				scale = Mathf.Sqrt(trace + 1) * 2;
				return new Quaternion((up.z - forward.y) / scale, (forward.x - right.z) / scale, (right.y - up.x) / scale, scale / 4);
			}
			if (right.x > up.y && right.x > forward.z)
			{
				scale = Mathf.Sqrt(1 + right.x - up.y - forward.z) * 2;
				return new Quaternion(scale / 4, (up.x + right.y) / scale, (forward.x + right.z) / scale, (up.z - forward.y) / scale);
			}
			if (up.y > forward.z)
			{
				scale = Mathf.Sqrt(1 + up.y - right.x - forward.z) * 2;
				return new Quaternion((up.x + right.y) / scale, scale / 4, (forward.y + up.z) / scale, (forward.x - right.z) / scale);
			}
			scale = Mathf.Sqrt(1 + forward.z - right.x - up.y) * 2;
			return new Quaternion((forward.x + right.z) / scale, (forward.y + up.z) / scale, scale / 4, (right.y - up.x) / scale);
		}

		static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		/// <summary>
		/// Spherical interpolation along the shorter arc, t clamped to 0..1; near-equal rotations
		/// are interpolated linearly. The result is normalized.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float dot = Dot(a, b);
			float weightA = 1 - t;
			float weightB = t;
			float sign = dot < 0 ? -1 : 1;
			dot *= sign;
			if (dot < 0.9995f)
			{
				double angle = Math.Acos(dot);
				double sine = Math.Sin(angle);
				weightA = (float)(Math.Sin((1 - t) * angle) / sine);
				weightB = (float)(Math.Sin(t * angle) / sine);
			}
			weightB *= sign;
			Quaternion blend = new Quaternion(weightA * a.x + weightB * b.x, weightA * a.y + weightB * b.y, weightA * a.z + weightB * b.z, weightA * a.w + weightB * b.w);
			float length = Mathf.Sqrt(Dot(blend, blend));
			return new Quaternion(blend.x / length, blend.y / length, blend.z / length, blend.w / length);
		}

		/// <summary>
		/// The angle in degrees between two rotations.
		/// </summary>
		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return dot > 0.999999f ? 0 : Mathf.Acos(dot) * 2 * Mathf.Rad2Deg;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			Vector3 axis = new Vector3(rotation.x, rotation.y, rotation.z);
			Vector3 twiceCross = 2 * Vector3.Cross(axis, point);
			return point + rotation.w * twiceCross + Vector3.Cross(axis, twiceCross);
		}
	}
}
