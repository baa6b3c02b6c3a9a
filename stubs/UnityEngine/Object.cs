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
		string objectName;

		/// <summary>
		/// A component shares its GameObject's name.
		/// </summary>
		public string name { get { return Owner.objectName; } set { Owner.objectName = value; } }

		Object Owner
		{
			get
			{
				if (this is Component component && component.m_GO is not null)
				{
					return component.m_GO;
				}
				return this;
			}
		}

		/// <summary>
		/// A destroyed object is false, and equal to null, as in Unity.
		/// </summary>
		public static implicit operator bool(Object obj)
		{
			return obj is not null && !obj.m_Destroyed;
		}

		public static bool operator ==(Object left, Object right)
		{
			if (!left && !right)
			{
				return true;
			}
			return ReferenceEquals(left, right);
		}

		public static bool operator !=(Object left, Object right)
		{
			return !(left == right);
		}

		public override bool Equals(object other)
		{
			if (other is Object otherObject)
			{
				return this == otherObject;
			}
			return other is null && !this;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Destroys at once: a GameObject with its children and components (which get OnDisable),
		/// or one component other than the Transform.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!obj)
			{
				return;
			}
			if (obj is GameObject gameObject)
			{
				foreach (Transform child in gameObject.transform.m_Kids.ToArray())
				{
					Destroy(child.m_GO);
				}
				foreach (Component part in gameObject.m_Comps)
				{
					MarkDestroyed(part);
				}
				gameObject.transform.m_Parent?.m_Kids.Remove(gameObject.transform);
				EngineLoop.objects.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				if (component is Transform)
				{
					return;
				}
				MarkDestroyed(component);
				component.m_GO.m_Comps.Remove(component);
			}
			obj.m_Destroyed = true;
		}

		static void MarkDestroyed(Component component)
		{
			if (component is MonoBehaviour behaviour && behaviour.m_On)
			{
				behaviour.m_On = false;
				EngineLoop.Call(behaviour, "OnDisable");
			}
			component.m_Destroyed = true;
		}

		/// <summary>
		/// Keeps the object's root GameObject, and so the whole hierarchy, through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			Transform root = target is GameObject gameObject ? gameObject.transform : ((Component)target).transform;
			while (root.m_Parent is not null)
			{
				root = root.m_Parent;
			}
			root.m_GO.m_Keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Clone(original, false, default, default);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Clone(original, true, position, rotation);
		}

		/// <summary>
		/// A GameObject, or a component's GameObject, is copied with its children as a new root;
		/// the copy of original is returned. The copied components' fields that point into the
		/// copied hierarchy point to the copies. Any other object is copied shallowly.
		/// </summary>
		static T Clone<T>(T original, bool placed, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component)?.m_GO;
			if (source is null)
			{
				return (T)original.MemberwiseClone();
			}
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = Copy(source, null, copies);
			root.transform.localPosition = placed ? position : source.transform.position;
			root.transform.localRotation = placed ? rotation : source.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component component && !(component is Transform))
				{
					CopyFields(component, pair.Value, copies);
				}
			}
			EngineLoop.Sync(root);
			return (T)copies[original];
		}

		/// <summary>
		/// Copies a GameObject and its children with their transforms and blank components; the
		/// copies are recorded in copies, keyed by their originals.
		/// </summary>
		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, m_Active = source.m_Active };
			Transform copyTransform = copy.transform;
			copies[source] = copy;
			copies[source.transform] = copyTransform;
			copyTransform.localPosition = source.transform.localPosition;
			copyTransform.localRotation = source.transform.localRotation;
			if (parent is not null)
			{
				copyTransform.m_Parent = parent;
				parent.m_Kids.Add(copyTransform);
			}
			foreach (Component component in source.m_Comps)
			{
				if (!(component is Transform))
				{
					Component componentCopy = (Component)RuntimeHelpers.GetUninitializedObject(component.GetType());
					copy.Add(componentCopy);
					copies[component] = componentCopy;
				}
			}
			foreach (Transform child in source.transform.m_Kids)
			{
				Copy(child.m_GO, copyTransform, copies);
			}
			return copy;
		}

		/// <summary>
		/// Copies the fields declared below Object, except [NonSerialized] ones.
		/// </summary>
		static void CopyFields(Component original, Object copy, Dictionary<Object, Object> copies)
		{
			for (Type type = original.GetType(); type != typeof(Object); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!field.IsDefined(typeof(NonSerializedAttribute), false))
					{
						field.SetValue(copy, Remap(field.GetValue(original), copies));
					}
				}
			}
		}

		/// <summary>
		/// An object, or the elements of an array of objects, replaced by their copies.
		/// </summary>
		static object Remap(object value, Dictionary<Object, Object> copies)
		{
			Object copy;
			if (value is Object original)
			{
				return copies.TryGetValue(original, out copy) ? copy : value;
			}
			if (!(value is Object[] array))
			{
				return value;
			}
			array = (Object[])array.Clone();
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] is not null && copies.TryGetValue(array[i], out copy))
				{
					array[i] = copy;
				}
			}
			return array;
		}

		/// <summary>
		/// The active GameObjects, and the components on active GameObjects, of that type.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in EngineLoop.objects)
			{
				if (!gameObject.activeInHierarchy)
				{
					continue;
				}
				if (gameObject is T foundObject)
				{
					found.Add(foundObject);
				}
				foreach (Component component in gameObject.m_Comps)
				{
					if (component is T foundComponent)
					{
						found.Add(foundComponent);
					}
				}
			}
			return found.ToArray();
		}
	}
}
