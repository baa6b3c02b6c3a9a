// Stand-in for Unity's ILocalUser (the engine is not here): the signed-in player of a social platform.
namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(System.Action<bool> callback);
	}
}
