// Stand-in for Unity's Object (the engine is not here): names, fake null, Destroy, DontDestroyOnLoad, Instantiate (deep copy, references remapped), FindObjectsOfType.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		string nm;

		public string name { get { return Owner.nm; } set { Owner.nm = value; } }
		Object Owner { get { return this is Component c && c.m_GO is not null ? c.m_GO : this; } }

		public static implicit operator bool(Object o) { return o is not null && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b) { return (bool)a || (bool)b ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object b ? this == b : o is null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				foreach (Transform k in g.transform.m_Kids.ToArray()) Destroy(k.m_GO);
				foreach (Component c in g.m_Comps) Kill(c);
				g.transform.m_Parent?.m_Kids.Remove(g.transform);
				EngineLoop.objects.Remove(g);
			}
			else if (o is Component c)
			{
				if (c is Transform) return;
				Kill(c);
				c.m_GO.m_Comps.Remove(c);
			}
			o.m_Destroyed = true;
		}

		static void Kill(Component c)
		{
			if (c is MonoBehaviour m && m.m_On) { m.m_On = false; EngineLoop.Call(m, "OnDisable"); }
			c.m_Destroyed = true;
		}

		public static void DontDestroyOnLoad(Object o)
		{
			Transform t = o is GameObject g ? g.transform : ((Component)o).transform;
			while (t.m_Parent is not null) t = t.m_Parent;
			t.m_GO.m_Keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return Clone(original, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Clone(original, true, position, rotation); }

		static T Clone<T>(T o, bool placed, Vector3 p, Quaternion r) where T : Object
		{
			GameObject src = o as GameObject ?? (o as Component)?.m_GO;
			if (src is null) return (T)o.MemberwiseClone();
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(src, null, map);
			root.transform.localPosition = placed ? p : src.transform.position;
			root.transform.localRotation = placed ? r : src.transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform))
					for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(kv.Value, Remap(f.GetValue(c), map));
			EngineLoop.Sync(root);
			return (T)map[o];
		}

		static GameObject Copy(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name) { tag = s.tag, layer = s.layer, m_Active = s.m_Active };
			Transform t = g.transform;
			map[s] = g;
			map[s.transform] = t;
			t.localPosition = s.transform.localPosition;
			t.localRotation = s.transform.localRotation;
			if (parent is not null) { t.m_Parent = parent; parent.m_Kids.Add(t); }
			foreach (Component c in s.m_Comps)
				if (!(c is Transform)) { Component n = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType()); g.Add(n); map[c] = n; }
			foreach (Transform k in s.transform.m_Kids) Copy(k.m_GO, t, map);
			return g;
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object m;
			if (v is Object u) return map.TryGetValue(u, out m) ? m : v;
			if (!(v is Object[] a)) return v;
			a = (Object[])a.Clone();
			for (int i = 0; i < a.Length; i++)
				if (a[i] is not null && map.TryGetValue(a[i], out m)) a[i] = m;
			return a;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (GameObject g in EngineLoop.objects)
				if (g.activeInHierarchy)
				{
					if (g is T x) r.Add(x);
					foreach (Component c in g.m_Comps) if (c is T t) r.Add(t);
				}
			return r.ToArray();
		}
	}
}
