// Stand-in for Unity's ISocialPlatform (the engine is not here): what a social plug-in offers.
namespace UnityEngine.SocialPlatforms
{
	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}
