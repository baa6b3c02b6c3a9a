// Stand-in for Unity's TouchPhase (the engine is not here): the stage of a touch.
namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
}
