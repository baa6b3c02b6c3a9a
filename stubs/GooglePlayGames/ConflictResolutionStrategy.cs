// Stand-in for the Play Games plug-in's ConflictResolutionStrategy: how two versions of a saved game are merged (one device's store never has two here).
namespace GooglePlayGames.BasicApi.SavedGame;

public enum ConflictResolutionStrategy {
	UseLongestPlaytime,
	UseOriginal
}
