// Stand-in for Unity's Behaviour (the engine is not here): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		bool isEnabled = true;

		/// <summary>
		/// A MonoBehaviour gets OnEnable or OnDisable when this changes whether it runs.
		/// </summary>
		public bool enabled
		{
			get
			{
				return isEnabled;
			}
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour behaviour)
				{
					EngineLoop.Sync(behaviour);
				}
			}
		}
	}
}
