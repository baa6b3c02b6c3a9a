// Stand-in for Unity's UnityAction (the engine is not here): a parameterless callback.
namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
