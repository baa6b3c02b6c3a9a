// Stand-in for Unity's Behaviour (the engine is not here): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool en = true;

		public bool enabled
		{
			get { return en; }
			set { en = value; if (this is MonoBehaviour m) EngineLoop.Sync(m); }
		}
	}
}
