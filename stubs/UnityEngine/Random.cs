// Stand-in for Unity's Random (the engine is not here): one System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>
		/// An int from min up to but not including max; min when the range is empty.
		/// </summary>
		public static int Range(int min, int max)
		{
			return min < max ? generator.Next(min, max) : min;
		}

		/// <summary>
		/// A float from min to max, both included.
		/// </summary>
		public static float Range(float min, float max)
		{
			return min + (max - min) * (generator.Next(16777217) / 16777216f);
		}
	}
}
