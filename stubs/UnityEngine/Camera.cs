// Stand-in for Unity's Camera (the engine is not here): the stand-in renderer looks straight down, screen (x, y) above board square (x, y).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float nearClipPlane = 0.3f;

		/// <summary>
		/// The first enabled camera on an active GameObject tagged MainCamera.
		/// </summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in EngineLoop.objects)
				{
					if (gameObject.tag != "MainCamera" || !gameObject.activeInHierarchy)
					{
						continue;
					}
					foreach (Component component in gameObject.m_Comps)
					{
						if (component is Camera camera && camera.enabled)
						{
							return camera;
						}
					}
				}
				return null;
			}
		}

		public Ray ScreenPointToRay(Vector3 screenPosition)
		{
			return new Ray(new Vector3(screenPosition.x, 1000, screenPosition.y), Vector3.down);
		}
	}
}
