// Stand-in for the Play Games plug-in's ISavedGameMetadata: an opened saved game, known here by its file name.
namespace GooglePlayGames.BasicApi.SavedGame;

public interface ISavedGameMetadata {
	string Filename { get; }
}
