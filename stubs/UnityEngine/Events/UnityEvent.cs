// Stand-in for Unity's UnityEvent (the engine is not here): a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}
}
