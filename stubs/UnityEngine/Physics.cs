// Stand-in for Unity's Physics (the engine is not here): downward rays against box colliders; the highest box top is hit.
using System;

namespace UnityEngine
{
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 o = ray.origin, d = ray.direction;
			if (d.y >= 0 || Math.Abs(d.x) > 1e-5f || Math.Abs(d.z) > 1e-5f) return false;
			float best = float.NegativeInfinity;
			foreach (GameObject g in EngineLoop.objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.m_Comps)
						if (c is BoxCollider b && b.enabled)
						{
							Vector3 p = g.transform.position + b.center, h = b.size / 2;
							float top = p.y + h.y;
							if (top > best && top <= o.y && o.y - top <= maxDistance && Math.Abs(o.x - p.x) <= h.x && Math.Abs(o.z - p.z) <= h.z)
							{
								best = top;
								hit = new RaycastHit { point = new Vector3(o.x, top, o.z), collider = b, transform = g.transform };
							}
						}
			return best > float.NegativeInfinity;
		}
	}
}
