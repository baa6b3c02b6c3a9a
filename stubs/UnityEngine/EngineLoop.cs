// Stand-in for Unity's player loop (the engine is not here; EngineLoop is not a Unity API): the host's frame loop for messages, Invokes, animation events, coroutines, plug-in callbacks and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public static float step = 0.02f;
		public static List<Exception> exceptions = new List<Exception>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static List<TimedCall> timedCalls = new List<TimedCall>();
		static List<CoroutineState> coroutines = new List<CoroutineState>();
		static List<Action> callbacks = new List<Action>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static long scheduleCount;
		static int frame;

		/// <summary>
		/// An Invoke, InvokeRepeating or animation event waiting for its time. order counts the
		/// schedulings, so a call scheduled during a frame does not run before the next frame.
		/// </summary>
		class TimedCall
		{
			public Behaviour behaviour;
			public string methodName;
			public float time;
			public float repeatRate;
			public long order;
			public bool isAnimationEvent;
		}

		/// <summary>
		/// A running coroutine and what it waits for: the end of this frame, or the next frame
		/// after the one in which it last ran.
		/// </summary>
		class CoroutineState
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public bool waitsForEndOfFrame;
			public int lastFrame;
		}

		/// <summary>
		/// One frame: pending scene load, Start, FixedUpdate, Update, plug-in callbacks queued before
		/// the frame, due timed calls, coroutines, then a scene load asked for during the frame.
		/// </summary>
		public static void Frame()
		{
			SceneManager.Apply();
			List<Action> queued = new List<Action>(callbacks);
			callbacks.Clear();
			frame++;
			clock += step;
			Time.time = (float)clock;
			Time.deltaTime = step;
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in objects)
			{
				foreach (Component component in gameObject.m_Comps)
				{
					if (component is MonoBehaviour behaviour)
					{
						behaviours.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.m_On && !behaviour.m_Started)
				{
					behaviour.m_Started = true;
					if (Call(behaviour, "Start") is IEnumerator routine)
					{
						behaviour.StartCoroutine(routine);
					}
				}
			}
			foreach (string message in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour behaviour in behaviours)
				{
					if (behaviour.m_On && behaviour.m_Started)
					{
						Call(behaviour, message);
					}
				}
			}
			foreach (Action callback in queued)
			{
				try
				{
					callback();
				}
				catch (Exception exception)
				{
					Log(exception);
				}
			}
			RunDueCalls();
			Resume(false);
			Resume(true);
			Input.EndFrame();
			SceneManager.Apply();
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / step - 1e-4);
			for (int i = 0; i < frames; i++)
			{
				Frame();
			}
		}

		public static void Reset()
		{
			foreach (GameObject gameObject in objects)
			{
				gameObject.m_Destroyed = true;
				foreach (Component component in gameObject.m_Comps)
				{
					component.m_Destroyed = true;
					if (component is MonoBehaviour behaviour)
					{
						behaviour.m_On = false;
					}
				}
			}
			objects.Clear();
			timedCalls.Clear();
			coroutines.Clear();
			callbacks.Clear();
			exceptions.Clear();
			clock = 0;
			frame = 0;
			Time.time = Time.deltaTime = 0;
			building = false;
			Input.Reset();
			SceneManager.Reset();
			Application.quitRequested = false;
			Social.Active = null;
		}

		/// <summary>
		/// Runs the calls due by now that were scheduled before this frame, earliest first. An
		/// animation event reaches every script on the animator's GameObject.
		/// </summary>
		static void RunDueCalls()
		{
			long scheduledBefore = scheduleCount;
			timedCalls.RemoveAll(call => call.behaviour.m_Destroyed);
			TimedCall due;
			while ((due = NextDue(scheduledBefore)) != null)
			{
				timedCalls.Remove(due);
				if (due.behaviour.m_Destroyed)
				{
					continue;
				}
				if (due.isAnimationEvent)
				{
					foreach (Component component in due.behaviour.m_GO.m_Comps.ToArray())
					{
						if (component is MonoBehaviour receiver)
						{
							Call(receiver, due.methodName);
						}
					}
					continue;
				}
				if (due.repeatRate >= 0)
				{
					due.time += due.repeatRate;
					due.order = scheduleCount++;
					timedCalls.Add(due);
				}
				Call((MonoBehaviour)due.behaviour, due.methodName);
			}
		}

		static TimedCall NextDue(long scheduledBefore)
		{
			TimedCall earliest = null;
			foreach (TimedCall call in timedCalls)
			{
				if (call.order < scheduledBefore && call.time <= Time.time && (earliest == null || call.time < earliest.time))
				{
					earliest = call;
				}
			}
			return earliest;
		}

		/// <summary>
		/// A negative repeatRate calls once.
		/// </summary>
		internal static void Schedule(Behaviour behaviour, string methodName, float delay, float repeatRate, bool isAnimationEvent)
		{
			timedCalls.Add(new TimedCall
			{
				behaviour = behaviour,
				methodName = methodName,
				time = Time.time + delay,
				repeatRate = repeatRate,
				order = scheduleCount++,
				isAnimationEvent = isAnimationEvent
			});
		}

		/// <summary>
		/// A null methodName cancels all of the behaviour's calls of that kind.
		/// </summary>
		internal static void Cancel(Behaviour behaviour, string methodName, bool isAnimationEvent)
		{
			timedCalls.RemoveAll(call => ReferenceEquals(call.behaviour, behaviour)
				&& call.isAnimationEvent == isAnimationEvent
				&& (methodName == null || call.methodName == methodName));
		}

		/// <summary>
		/// A plug-in's answer to a call, which reaches the game's scripts on the next frame, after
		/// the call has returned.
		/// </summary>
		internal static void Callback(Action callback)
		{
			callbacks.Add(callback);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Advance(new CoroutineState { owner = owner, routine = routine });
		}

		/// <summary>
		/// Runs the coroutine to its next yield and keeps it waiting, unless it ended, threw or its
		/// owner is gone or inactive.
		/// </summary>
		static void Advance(CoroutineState coroutine)
		{
			if (coroutine.owner.m_Destroyed || !coroutine.owner.m_GO.activeInHierarchy)
			{
				return;
			}
			try
			{
				if (!coroutine.routine.MoveNext())
				{
					return;
				}
			}
			catch (Exception exception)
			{
				Log(exception);
				return;
			}
			coroutine.waitsForEndOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
			coroutine.lastFrame = frame;
			coroutines.Add(coroutine);
		}

		static void Resume(bool endOfFrame)
		{
			foreach (CoroutineState coroutine in coroutines.ToArray())
			{
				if (coroutine.waitsForEndOfFrame == endOfFrame && (endOfFrame || coroutine.lastFrame < frame))
				{
					coroutines.Remove(coroutine);
					Advance(coroutine);
				}
			}
		}

		internal static void Sync(GameObject gameObject)
		{
			foreach (Component component in gameObject.m_Comps.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					Sync(behaviour);
				}
			}
			foreach (Transform child in gameObject.transform.m_Kids.ToArray())
			{
				Sync(child.m_GO);
			}
		}

		/// <summary>
		/// Sends Awake the first time the behaviour's GameObject is active, then OnEnable or
		/// OnDisable when whether it runs changes. Nothing is sent while the host builds a scene.
		/// </summary>
		internal static void Sync(MonoBehaviour behaviour)
		{
			if (building || behaviour.m_Destroyed)
			{
				return;
			}
			if (!behaviour.m_Awoken && behaviour.m_GO.activeInHierarchy)
			{
				behaviour.m_Awoken = true;
				Call(behaviour, "Awake");
			}
			bool runs = behaviour.enabled && !behaviour.m_Destroyed && behaviour.m_GO.activeInHierarchy;
			if (runs != behaviour.m_On)
			{
				behaviour.m_On = runs;
				Call(behaviour, runs ? "OnEnable" : "OnDisable");
			}
		}

		internal static void SyncAll()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				foreach (Component component in gameObject.m_Comps.ToArray())
				{
					if (component is MonoBehaviour behaviour)
					{
						Sync(behaviour);
					}
				}
			}
		}

		/// <summary>
		/// Calls the parameterless method of that name, public or not, declared on the behaviour's
		/// type or a base type. An exception it throws is logged and returns null.
		/// </summary>
		internal static object Call(MonoBehaviour behaviour, string methodName)
		{
			MethodInfo method;
			Type type = behaviour.GetType();
			if (!methods.TryGetValue((type, methodName), out method))
			{
				for (Type declaringType = type; declaringType != null && method == null; declaringType = declaringType.BaseType)
				{
					method = declaringType.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, methodName)] = method;
			}
			if (method == null || behaviour.m_Destroyed)
			{
				return null;
			}
			try
			{
				return method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (Exception exception)
			{
				Log(exception);
				return null;
			}
		}

		static void Log(Exception exception)
		{
			Console.WriteLine("Exception: " + exception);
			exceptions.Add(exception);
		}
	}
}
