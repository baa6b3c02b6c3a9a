// Stand-in for Unity's BoxCollider (the engine is not here): an axis-aligned box around the transform's position (rotation and scale ignored).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
}
