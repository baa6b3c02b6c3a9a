// Stand-in for Unity's UI Graphic (the engine is not here): a UI element's tint; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}
}
