// Stand-in for Unity's SceneManager (the engine is not here): scenes are build functions the host registers (AddScene); loads apply at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int active = -1, pending = -1;

		public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

		public static void LoadScene(int buildIndex)
		{
			if (buildIndex < 0 || buildIndex >= scenes.Count) throw new ArgumentException("Scene " + buildIndex + " is not in the build.");
			pending = buildIndex;
		}

		public static void LoadScene(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build.");
			pending = i;
		}

		public static Scene GetActiveScene() { return new Scene(active, active < 0 ? "" : scenes[active].Key); }

		internal static void Apply()
		{
			if (pending < 0) return;
			active = pending;
			pending = -1;
			foreach (GameObject g in EngineLoop.objects.ToArray())
				if (!g.m_Destroyed && g.transform.parent is null && !g.m_Keep) Object.Destroy(g);
			EngineLoop.building = true;
			try { scenes[active].Value(); }
			finally { EngineLoop.building = false; }
			EngineLoop.SyncAll();
		}

		internal static void Reset()
		{
			scenes.Clear();
			active = pending = -1;
		}
	}
}
