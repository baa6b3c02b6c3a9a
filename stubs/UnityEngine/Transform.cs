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

		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			m_Parent?.m_Kids.Remove(this);
			m_Parent = parent;
			parent?.m_Kids.Add(this);
			if (worldPositionStays) { position = p; rotation = r; }
			EngineLoop.Sync(m_GO);
		}

		public int childCount { get { return m_Kids.Count; } }
		public Transform GetChild(int index) { return m_Kids[index]; }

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

		static Quaternion Inverse(Quaternion q)
		{
			float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
			return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }
	}
}
