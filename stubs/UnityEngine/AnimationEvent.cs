// Stand-in for Unity's AnimationEvent (the engine is not here): a method name called at a time into a clip.
namespace UnityEngine
{
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}
}
