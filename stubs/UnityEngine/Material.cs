// Stand-in for Unity's Material (the engine is not here): a blank placeholder for a material asset, with a name.
namespace UnityEngine
{
	public class Material : Object
	{
	}
}
