// Stand-in for the UI tween asset's EasyTween: opening and closing show and hide the animated object at once, with no animation.
using UnityEngine;

namespace Poke
{
	public class EasyTween : MonoBehaviour
	{
		public GameObject animated;
		private bool opened;

		public void OpenCloseObjectAnimation()
		{
			opened = !opened;
			animated.SetActive(opened);
		}

		public bool IsObjectOpened()
		{
			return opened;
		}
	}
}
