// Stand-in for Unity's Transform (the engine is not here): local pose, parent and children, world pose without scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal List<Transform> m_Kids = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>
		/// The parent can only be read here; in Unity it can also be assigned.
		/// </summary>
		public Transform parent { get { return m_Parent; } }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			m_Parent?.m_Kids.Remove(this);
			m_Parent = parent;
			parent?.m_Kids.Add(this);
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
			EngineLoop.Sync(m_GO);
		}

		public Transform GetChild(int index)
		{
			return m_Kids[index];
		}

		public Vector3 position
		{
			get { return m_Parent is null ? localPosition : m_Parent.rotation * localPosition + m_Parent.position; }
			set { localPosition = m_Parent is null ? value : Inverse(m_Parent.rotation) * (value - m_Parent.position); }
		}

		public Quaternion rotation
		{
			get { return m_Parent is null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent is null ? value : Inverse(m_Parent.rotation) * value; }
		}

		static Quaternion Inverse(Quaternion rotation)
		{
			float lengthSquared = rotation.x * rotation.x + rotation.y * rotation.y + rotation.z * rotation.z + rotation.w * rotation.w;
			return new Quaternion(-rotation.x / lengthSquared, -rotation.y / lengthSquared, -rotation.z / lengthSquared, rotation.w / lengthSquared);
		}

		/// <summary>
		/// Moves along the transform's own axes.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		/// <summary>
		/// Turns about the transform's own axes, by Euler angles in degrees.
		/// </summary>
		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			Rotate(new Vector3(xAngle, yAngle, zAngle));
		}
	}
}
