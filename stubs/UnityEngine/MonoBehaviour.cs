// Stand-in for Unity's MonoBehaviour (the engine is not here): game scripts; Invoke by name and coroutines run by EngineLoop.
using System;
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Started, m_On;

		public void Invoke(string methodName, float time)
		{
			EngineLoop.Schedule(this, methodName, time, -1, false);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineLoop.Schedule(this, methodName, time, repeatRate, false);
		}

		public void CancelInvoke(string methodName)
		{
			EngineLoop.Cancel(this, methodName, false);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			EngineLoop.StartCoroutine(this, routine);
			return new Coroutine();
		}
	}
}
