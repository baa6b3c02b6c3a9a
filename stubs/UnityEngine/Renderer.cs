// Stand-in for Unity's Renderer (the engine is not here): nothing is drawn; only whether it would be.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}
}
