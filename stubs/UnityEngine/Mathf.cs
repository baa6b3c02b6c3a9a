// Stand-in for Unity's Mathf (the engine is not here): float math helpers.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Float and int helpers that wrap System.Math or compare directly, with Rad2Deg derived from
	/// PI.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Rad2Deg = 180 / PI;

		public static float Abs(float value)
		{
			return Math.Abs(value);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}

		public static int Min(int a, int b)
		{
			return a < b ? a : b;
		}

		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int Clamp(int value, int min, int max)
		{
			return value < min ? min : value > max ? max : value;
		}

		public static int RoundToInt(float value)
		{
			return (int)Math.Round(value);
		}

		public static float Sqrt(float value)
		{
			return (float)Math.Sqrt(value);
		}

		public static float Acos(float value)
		{
			return (float)Math.Acos(value);
		}
	}
}
