// Stand-in for Unity's player loop (the engine is not here; EngineLoop is not a Unity API): the host's frame loop for messages, Invokes, animation events, coroutines and scene loads.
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
		static List<Timed> timed = new List<Timed>();
		static List<Co> cos = new List<Co>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static double clock;
		static long seq;
		static int frame;

		class Timed { public Behaviour b; public string m; public float due, rate; public long n; public bool anim; }
		class Co { public MonoBehaviour b; public IEnumerator e; public bool eof; public int f; }

		public static void Frame()
		{
			SceneManager.Apply();
			frame++;
			clock += step;
			Time.time = (float)clock;
			Time.deltaTime = step;
			List<MonoBehaviour> bs = new List<MonoBehaviour>();
			foreach (GameObject g in objects)
				foreach (Component c in g.m_Comps) if (c is MonoBehaviour m) bs.Add(m);
			foreach (MonoBehaviour b in bs)
				if (b.m_On && !b.m_Started) { b.m_Started = true; if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e); }
			foreach (string m in new[] { "FixedUpdate", "Update" })
				foreach (MonoBehaviour b in bs) if (b.m_On && b.m_Started) Call(b, m);
			long lim = seq;
			timed.RemoveAll(t => t.b.m_Destroyed);
			for (Timed n; (n = Due(lim)) != null; )
			{
				timed.Remove(n);
				if (n.b.m_Destroyed) continue;
				if (n.anim)
				{
					foreach (Component c in n.b.m_GO.m_Comps.ToArray()) if (c is MonoBehaviour m) Call(m, n.m);
					continue;
				}
				if (n.rate >= 0) { n.due += n.rate; n.n = seq++; timed.Add(n); }
				Call((MonoBehaviour)n.b, n.m);
			}
			Resume(false);
			Resume(true);
			Input.EndFrame();
			SceneManager.Apply();
		}

		public static void Run(float seconds)
		{
			for (int n = (int)Math.Ceiling(seconds / step - 1e-4); n > 0; n--) Frame();
		}

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.m_Destroyed = true;
				foreach (Component c in g.m_Comps) { c.m_Destroyed = true; if (c is MonoBehaviour m) m.m_On = false; }
			}
			objects.Clear();
			timed.Clear();
			cos.Clear();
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

		static Timed Due(long lim)
		{
			Timed r = null;
			foreach (Timed t in timed)
				if (t.n < lim && t.due <= Time.time && (r == null || t.due < r.due)) r = t;
			return r;
		}

		internal static void Schedule(Behaviour b, string m, float time, float rate, bool anim)
		{
			timed.Add(new Timed { b = b, m = m, due = Time.time + time, rate = rate, n = seq++, anim = anim });
		}

		internal static void Cancel(Behaviour b, string m, bool anim)
		{
			timed.RemoveAll(t => ReferenceEquals(t.b, b) && t.anim == anim && (m == null || t.m == m));
		}

		internal static bool Invoking(Behaviour b, string m)
		{
			return timed.Exists(t => ReferenceEquals(t.b, b) && !t.anim && t.m == m);
		}

		internal static void StartCoroutine(MonoBehaviour b, IEnumerator e) { Advance(new Co { b = b, e = e }); }

		static void Advance(Co c)
		{
			if (c.b.m_Destroyed || !c.b.m_GO.activeInHierarchy) return;
			try { if (!c.e.MoveNext()) return; }
			catch (Exception x) { Log(x); return; }
			c.eof = c.e.Current is WaitForEndOfFrame;
			c.f = frame;
			cos.Add(c);
		}

		static void Resume(bool eof)
		{
			foreach (Co c in cos.ToArray())
				if (c.eof == eof && (eof || c.f < frame)) { cos.Remove(c); Advance(c); }
		}

		internal static void Sync(GameObject g)
		{
			foreach (Component c in g.m_Comps.ToArray()) if (c is MonoBehaviour m) Sync(m);
			foreach (Transform k in g.transform.m_Kids.ToArray()) Sync(k.m_GO);
		}

		internal static void Sync(MonoBehaviour b)
		{
			if (building || b.m_Destroyed) return;
			if (!b.m_Awoken && b.m_GO.activeInHierarchy) { b.m_Awoken = true; Call(b, "Awake"); }
			bool live = b.enabled && !b.m_Destroyed && b.m_GO.activeInHierarchy;
			if (live != b.m_On) { b.m_On = live; Call(b, live ? "OnEnable" : "OnDisable"); }
		}

		internal static void SyncAll()
		{
			foreach (GameObject g in objects.ToArray())
				foreach (Component c in g.m_Comps.ToArray()) if (c is MonoBehaviour m) Sync(m);
		}

		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo mi;
			Type type = b.GetType();
			if (!methods.TryGetValue((type, name), out mi))
			{
				for (Type t = type; t != null && mi == null; t = t.BaseType)
					mi = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, name)] = mi;
			}
			if (mi == null || b.m_Destroyed) return null;
			try { return mi.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null); }
			catch (Exception x) { Log(x); return null; }
		}

		static void Log(Exception x)
		{
			Console.WriteLine("Exception: " + x);
			exceptions.Add(x);
		}
	}
}
