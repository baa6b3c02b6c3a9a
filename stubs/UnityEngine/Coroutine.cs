// Stand-in for Unity's Coroutine (the engine is not here): the opaque handle StartCoroutine returns.
namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal Coroutine() { }
	}
}
