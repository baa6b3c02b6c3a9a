// Stand-in for Unity's RaycastHit (the engine is not here): what Physics.Raycast hit.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform;
	}
}
