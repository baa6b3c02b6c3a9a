// Stand-in for Unity's Collider (the engine is not here): a shape that Physics.Raycast can hit.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
	}
}
