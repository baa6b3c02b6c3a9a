// Stand-in for Unity's TouchPhase (the engine is not here): the stages of a touch the game and host use, with Unity's numbers.
namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3
	}
}
