// Stand-in for Unity's UnityEvent (the engine is not here): a list of listeners called in order.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call)
		{
			listeners.Add(call);
		}

		/// <summary>
		/// Calls the listeners added before the call, even if one of them adds another.
		/// </summary>
		public void Invoke()
		{
			foreach (UnityAction listener in listeners.ToArray())
			{
				listener();
			}
		}
	}
}
