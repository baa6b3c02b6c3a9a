// Stand-in for Unity's Input (the engine is not here): touches, a mouse tap and key presses that the host sets.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static bool mouseUp;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		public static void SetTouches(params Touch[] touches) { Input.touches = touches ?? new Touch[0]; }
		public static void TapMouse(Vector3 screenPos) { mousePosition = screenPos; mouseUp = true; }
		public static void PressKey(KeyCode key) { keys.Add(key); }

		internal static void EndFrame() { mouseUp = false; keys.Clear(); }
		internal static void Reset() { EndFrame(); touches = new Touch[0]; mousePosition = Vector3.zero; }
	}
}
