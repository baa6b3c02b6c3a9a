// Stand-in for Unity's Social (the engine is not here): the active social platform, set by a plug-in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }
	}
}
