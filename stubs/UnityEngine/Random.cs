// Stand-in for Unity's Random (the engine is not here): one seedable System.Random.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random rng = new System.Random();

		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return min < max ? rng.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (max - min) * (rng.Next(16777217) / 16777216f); }
	}
}
