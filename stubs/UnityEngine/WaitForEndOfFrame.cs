// Stand-in for Unity's WaitForEndOfFrame (the engine is not here): a coroutine yielding it resumes at the end of the frame.
namespace UnityEngine
{
	public class WaitForEndOfFrame
	{
	}
}
