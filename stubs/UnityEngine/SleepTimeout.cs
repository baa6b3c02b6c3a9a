// Stand-in for Unity's SleepTimeout (the engine is not here): the special Screen.sleepTimeout values.
namespace UnityEngine
{
	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
