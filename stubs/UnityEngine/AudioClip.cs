// Stand-in for Unity's AudioClip (the engine is not here): a blank placeholder for a sound asset, with a name.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
