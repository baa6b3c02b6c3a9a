// Stand-in for the Play Games plug-in's DataSource: where a saved game is read from (the in-memory store either way here).
namespace GooglePlayGames.BasicApi;

public enum DataSource {
	ReadCacheOrNetwork,
	ReadNetworkOnly
}
