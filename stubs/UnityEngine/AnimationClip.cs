// Stand-in for Unity's AnimationClip (the engine is not here): a placeholder clip with a length and timed events.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
		public List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent animationEvent)
		{
			events.Add(animationEvent);
		}
	}
}
