// Stand-in for Unity's Screen (the engine is not here): a fixed phone-sized screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static float dpi = 420;
	}
}
