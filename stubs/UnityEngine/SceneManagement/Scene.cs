// Stand-in for Unity's Scene (the engine is not here): which scene is loaded.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(int buildIndex, string name)
		{
			this.buildIndex = buildIndex;
			this.name = name;
		}

		public int buildIndex { get; }
		public string name { get; }
	}
}
