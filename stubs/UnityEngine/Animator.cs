// Stand-in for Unity's Animator (the engine is not here): triggers start placeholder clips whose events reach the GameObject's scripts in game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public List<AnimationClip> clips = new List<AnimationClip>();
		public string lastTrigger;
		[NonSerialized] Dictionary<string, bool> bools;

		public void SetBool(string name, bool value) { (bools ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) { return bools != null && bools.TryGetValue(name, out bool v) && v; }

		public void SetTrigger(string name)
		{
			lastTrigger = name;
			AnimationClip clip = clips?.Find(c => c && c.name == name);
			if (!clip) return;
			EngineLoop.Cancel(this, null, true);
			foreach (AnimationEvent e in clip.events) EngineLoop.Schedule(this, e.functionName, e.time, -1, true);
		}
	}
}
