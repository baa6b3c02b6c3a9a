// Stand-in for Unity's SceneManager (the engine is not here): scenes are build functions the host registers (AddScene); loads apply at the end of a frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static int activeIndex = -1;
		static int pendingIndex = -1;

		/// <summary>
		/// Adds a scene to the build; its build index is the number of scenes added before it.
		/// </summary>
		public static void AddScene(string name, Action build)
		{
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void LoadScene(int buildIndex)
		{
			if (buildIndex < 0 || buildIndex >= scenes.Count)
			{
				throw new ArgumentException("Scene " + buildIndex + " is not in the build.");
			}
			pendingIndex = buildIndex;
		}

		public static void LoadScene(string name)
		{
			int buildIndex = scenes.FindIndex(scene => scene.Key == name);
			if (buildIndex < 0)
			{
				throw new ArgumentException("Scene '" + name + "' is not in the build.");
			}
			pendingIndex = buildIndex;
		}

		public static Scene GetActiveScene()
		{
			return new Scene(activeIndex, activeIndex < 0 ? "" : scenes[activeIndex].Key);
		}

		/// <summary>
		/// Loads the pending scene: destroys the root GameObjects not kept by DontDestroyOnLoad,
		/// builds the scene, then wakes and enables its scripts.
		/// </summary>
		internal static void Apply()
		{
			if (pendingIndex < 0)
			{
				return;
			}
			activeIndex = pendingIndex;
			pendingIndex = -1;
			foreach (GameObject gameObject in EngineLoop.objects.ToArray())
			{
				if (!gameObject.m_Destroyed && gameObject.transform.parent is null && !gameObject.m_Keep)
				{
					Object.Destroy(gameObject);
				}
			}
			EngineLoop.building = true;
			try
			{
				scenes[activeIndex].Value();
			}
			finally
			{
				EngineLoop.building = false;
			}
			EngineLoop.SyncAll();
		}

		internal static void Reset()
		{
			scenes.Clear();
			activeIndex = -1;
			pendingIndex = -1;
		}
	}
}
