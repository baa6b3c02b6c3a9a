// Stand-in for Unity's Animator (the engine is not here): triggers start placeholder clips whose events reach the GameObject's scripts in game time.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();

		/// <summary>
		/// No placeholder clip reads parameters, so the value is not kept.
		/// </summary>
		public void SetBool(string name, bool value)
		{
		}

		/// <summary>
		/// Plays the clip named after the trigger, if there is one: the events of the clip playing
		/// before are cancelled and the new clip's events are scheduled.
		/// </summary>
		public void SetTrigger(string name)
		{
			AnimationClip clip = clips?.Find(candidate => candidate && candidate.name == name);
			if (!clip)
			{
				return;
			}
			EngineLoop.Cancel(this, null, true);
			foreach (AnimationEvent animationEvent in clip.events)
			{
				EngineLoop.Schedule(this, animationEvent.functionName, animationEvent.time, -1, true);
			}
		}
	}
}
