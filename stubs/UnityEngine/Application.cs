// Stand-in for Unity's Application (the engine is not here): Quit raises a flag for the host; OpenURL prints the address.
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool quitRequested;

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Application.OpenURL: " + url);
		}
	}
}
