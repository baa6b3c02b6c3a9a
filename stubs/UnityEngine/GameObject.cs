// Stand-in for Unity's GameObject (the engine is not here): a node with a Transform and components, activity and lookups.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Holds components in a list with the Transform first, registers itself in EngineLoop.objects
	/// for lookups, and has EngineLoop.Sync send Awake, OnEnable or OnDisable when its activity or
	/// components change.
	/// </summary>
	public class GameObject : Object
	{
		internal List<Component> m_Comps = new List<Component>();
		internal bool m_Active = true;
		internal bool m_Keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Add(new Transform());
			EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)m_Comps[0]; } }
		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get { return m_Active && (transform.m_Parent is null || transform.m_Parent.m_GO.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_Active == value)
			{
				return;
			}
			m_Active = value;
			EngineLoop.Sync(this);
		}

		internal void Add(Component component)
		{
			component.m_GO = this;
			m_Comps.Add(component);
		}

		public T AddComponent<T>() where T : Component
		{
			T component = Activator.CreateInstance<T>();
			Add(component);
			if (component is MonoBehaviour behaviour)
			{
				EngineLoop.Sync(behaviour);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in m_Comps)
			{
				if (component is T match)
				{
					return match;
				}
			}
			return default;
		}

		/// <summary>
		/// The first active GameObject of that name.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in EngineLoop.objects)
			{
				if (gameObject.name == name && gameObject.activeInHierarchy)
				{
					return gameObject;
				}
			}
			return null;
		}
	}
}
