// Stand-in for the Play Games plug-in's SavedGameRequestStatus: how a saved-game request ended (no player signed in, or no file name, fails).
namespace GooglePlayGames.BasicApi.SavedGame;

public enum SavedGameRequestStatus {
	Success,
	AuthenticationError,
	BadInputError
}
