// Stand-in for Unity's RaycastHit (the engine is not here): what Physics.Raycast hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Transform transform;
	}
}
