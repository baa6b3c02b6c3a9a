// Stand-in for Unity's Input (the engine is not here): touches, a mouse tap and key presses that the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static bool mouseUp;
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Vector3 mousePosition { get; private set; }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keysDown.Contains(key);
		}

		/// <summary>
		/// The touches of this and the following frames, until the host sets others.
		/// </summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touches = touches ?? new Touch[0];
		}

		/// <summary>
		/// A left click released at that screen position in this frame.
		/// </summary>
		public static void TapMouse(Vector3 screenPosition)
		{
			mousePosition = screenPosition;
			mouseUp = true;
		}

		/// <summary>
		/// A key pressed down in this frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			keysDown.Add(key);
		}

		internal static void EndFrame()
		{
			mouseUp = false;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
