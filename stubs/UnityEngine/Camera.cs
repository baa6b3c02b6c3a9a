// Stand-in for Unity's Camera (the engine is not here): the stand-in renderer looks straight down, screen (x, y) above board square (x, y).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float nearClipPlane = 0.3f, fieldOfView = 60;

		public static Camera main
		{
			get
			{
				foreach (GameObject g in EngineLoop.objects)
					if (g.tag == "MainCamera" && g.activeInHierarchy)
						foreach (Component c in g.m_Comps) if (c is Camera k && k.enabled) return k;
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 pos) { return new Ray(new Vector3(pos.x, 1000, pos.y), Vector3.down); }
	}
}
