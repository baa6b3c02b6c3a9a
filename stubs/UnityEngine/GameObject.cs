// Stand-in for Unity's GameObject (the engine is not here): a node with a Transform and components, activity and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal List<Component> m_Comps = new List<Component>();
		internal bool m_Active = true, m_Keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_Comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && (transform.m_Parent is null || transform.m_Parent.m_GO.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			EngineLoop.Sync(this);
		}

		internal void Add(Component c) { c.m_GO = this; m_Comps.Add(c); }

		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			Add(c);
			if (c is MonoBehaviour m) EngineLoop.Sync(m);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in m_Comps) if (c is T t) return t;
			return default;
		}

		public T GetComponentInChildren<T>()
		{
			T r = GetComponent<T>();
			for (int i = 0; r == null && i < transform.m_Kids.Count; i++) r = transform.m_Kids[i].m_GO.GetComponentInChildren<T>();
			return r;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in EngineLoop.objects) if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}
	}
}
