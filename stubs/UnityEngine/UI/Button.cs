// Stand-in for Unity's UI Button (the engine is not here): the host presses it by invoking onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
