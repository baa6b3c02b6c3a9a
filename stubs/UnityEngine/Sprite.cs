// Stand-in for Unity's Sprite (the engine is not here): a blank placeholder for an image asset, with a name.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
