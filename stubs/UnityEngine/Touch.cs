// Stand-in for Unity's Touch (the engine is not here): one finger on the screen, as the host sets it.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
}
