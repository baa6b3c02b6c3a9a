// Stand-in for Unity's UI Selectable (the engine is not here): a control that may be interactable.
namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}
}
