// Stand-in for Unity's KeyCode (the engine is not here): the keys the game reads, with Unity's numbers.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Return = 13,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276
	}
}
