// Stand-in for Unity's Time (the engine is not here): game time, advanced by EngineLoop.Frame.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
