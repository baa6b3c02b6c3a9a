// Stand-in for Unity's Physics (the engine is not here): downward rays against box colliders; the highest box top is hit.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			return Raycast(ray, out hit, float.PositiveInfinity);
		}

		/// <summary>
		/// Only a straight downward ray hits: the enabled box collider on an active GameObject whose
		/// top is highest, at or below the origin and within maxDistance of it.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 origin = ray.origin;
			Vector3 direction = ray.direction;
			if (direction.y >= 0 || Math.Abs(direction.x) > 1e-5f || Math.Abs(direction.z) > 1e-5f)
			{
				return false;
			}
			float highestTop = float.NegativeInfinity;
			foreach (GameObject gameObject in EngineLoop.objects)
			{
				if (!gameObject.activeInHierarchy)
				{
					continue;
				}
				foreach (Component component in gameObject.m_Comps)
				{
					if (!(component is BoxCollider box) || !box.enabled)
					{
						continue;
					}
					Vector3 boxCenter = gameObject.transform.position + box.center;
					Vector3 halfSize = box.size / 2;
					float top = boxCenter.y + halfSize.y;
					if (top > highestTop && top <= origin.y && origin.y - top <= maxDistance
						&& Math.Abs(origin.x - boxCenter.x) <= halfSize.x && Math.Abs(origin.z - boxCenter.z) <= halfSize.z)
					{
						highestTop = top;
						hit = new RaycastHit { transform = gameObject.transform };
					}
				}
			}
			return highestTop > float.NegativeInfinity;
		}
	}
}
